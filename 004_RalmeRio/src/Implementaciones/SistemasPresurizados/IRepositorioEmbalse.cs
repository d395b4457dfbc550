/*
 * Repository contract for Embalse under a Sistema that adds a connection-label lookup by handle
 * and a lookup by name within a parent.
 */
using MileLio.SPE.ElementosFisicos;
using LiteDB;

namespace RalmeRio.Implementaciones.SistemasPresurizados
{
    public interface IRepositorioEmbalse : RalmeRio.Interfaces.IRepositorioGeometriaBase<Embalse, Sistema>
    {
        EtiquetaConexion ObtenerEtiquetaConexion(string handle);
        Embalse ObtenerPorNombre(ObjectId IdPadre, string Nombre);
    }
}
