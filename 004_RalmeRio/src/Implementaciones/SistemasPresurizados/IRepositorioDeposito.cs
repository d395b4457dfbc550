/*
 * Repository contract for Deposito under a Sistema that adds a connection-label lookup by handle
 * and a lookup by name within a parent.
 */
using MileLio.SPE.ElementosFisicos;
using LiteDB;

namespace RalmeRio.Implementaciones.SistemasPresurizados
{
    public interface IRepositorioDeposito : RalmeRio.Interfaces.IRepositorioGeometriaBase<Deposito, Sistema>
    {
        EtiquetaConexion ObtenerEtiquetaConexion(string handle);
        Deposito ObtenerPorNombre(ObjectId IdPadre, string Nombre);
    }
}
