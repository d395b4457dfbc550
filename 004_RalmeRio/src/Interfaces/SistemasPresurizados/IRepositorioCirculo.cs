/*
 * Repository contract for Circulo records under a Sistema. Each added method maps one handle to
 * the linked EtiquetaConexion, Conexion or numbering Texto.
 */
using RalmeRio.Interfaces;
using MileLio.AutoCAD;
using MileLio.SPE.ElementosFisicos;
using MileLio.Topografia;
using MileLio.Topografia.Geometrias;

namespace RalmeRio.Interfaces.SistemasPresurizados
{
    public interface IRepositorioCirculo : IRepositorioGeometriaBase<Circulo, Sistema>
    {
        EtiquetaConexion ObtenerEtiquetaConexion(string Handle);
        Conexion ObtenerConexion(string Handle);
        Texto ObtenerNumeracion(string Handle);
    }
}
