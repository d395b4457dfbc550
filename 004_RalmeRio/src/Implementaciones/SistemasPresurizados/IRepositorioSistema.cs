/*
 * Repository contract for Sistema records that adds handle lookups returning either the record or
 * only its id.
 */
using MileLio.SPE.ElementosFisicos;
using LiteDB;

namespace RalmeRio.Implementaciones.SistemasPresurizados
{
    public interface IRepositorioSistema : IRepositorioBase<Sistema>
    {
        Sistema ObtenerPorHandle(string Handle);

        ObjectId ObtenerId(string Handle);
    }
}
