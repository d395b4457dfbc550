/*
 * Repository contract for EtiquetaConexion records under a Sistema, adding handle lookups for the
 * related Conexion, Embalse and Deposito.
 */
using RalmeRio.Interfaces;
using MileLio.SPE.ElementosFisicos;
using MileLio.Topografia;

namespace RalmeRio.Interfaces.SistemasPresurizados
{
    public interface IRepositorioEtiquetaConexion : IRepositorioGeometriaBase<EtiquetaConexion, Sistema>
    {
        Conexion ObtenerConexion(string handle);
        Embalse ObtenerEmbalse(string handle);
        Deposito ObtenerDeposito(string handle);
    }
}
