/*
 * Repository contract for Texto records under a Sistema, built on IRepositorioTextoBase. It adds
 * handle lookups of the related Dimension, Conexion, EtiquetaConexion and Tuberia.
 */
using RalmeRio.Interfaces;
using MileLio.AutoCAD;
using MileLio.SPE.ElementosFisicos;
using MileLio.Topografia;

namespace RalmeRio.Interfaces.SistemasPresurizados
{
    public interface IRepositorioTextoSistema : IRepositorioTextoBase<Texto, Sistema>
    {
        Dimension ObtenerDimension(string Handle);
        Conexion ObtenerConexion(string Handle);
        EtiquetaConexion ObtenerEtiquetaConexion(string Handle);
        Tuberia ObtenerTuberia(string Handle);
    }
}
