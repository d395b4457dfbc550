/*
 * Repository contract for Polilinea records under a Sistema. From one handle it resolves the upper
 * or lower Dimension, or the related Tuberia.
 */
using RalmeRio.Interfaces;
using MileLio.AutoCAD;
using MileLio.SPE.ElementosFisicos;
using MileLio.Topografia;
using MileLio.Topografia.Geometrias;

namespace RalmeRio.Interfaces.SistemasPresurizados
{
    public interface IRepositorioPolilinea : IRepositorioGeometriaBase<Polilinea, Sistema>
    {
        Dimension ObtenerDimensionSuperior(string Handle);
        Dimension ObtenerDimensionInferior(string Handle);
        Tuberia ObtenerTuberia(string Handle);
    }
}
