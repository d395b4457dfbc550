/*
 * Repository contract for Linea records under a Sistema, with handle lookups of the related
 * EtiquetaConexion and Conexion.
 */
using RalmeRio.Interfaces;
using MileLio.SPE.ElementosFisicos;
using MileLio.Topografia.Geometrias;

namespace RalmeRio.Interfaces.SistemasPresurizados
{
    public interface IRepositorioLinea : IRepositorioGeometriaBase<Linea, Sistema>
    {
        EtiquetaConexion ObtenerEtiquetaConexion(string Handle);
        Conexion ObtenerConexion(string Handle);
    }
}
