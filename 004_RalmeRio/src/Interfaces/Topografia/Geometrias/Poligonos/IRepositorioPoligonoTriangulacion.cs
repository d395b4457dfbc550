/*
 * Repository contract for Poligono records under a Superficie. Beside the inherited lookups, a
 * handle resolves the related Triangulacion, FormularioTriangulacion and FormularioGeografico.
 */
using RalmeRio.Interfaces;
using MileLio.Topografia;
using MileLio.Topografia.Formularios;
using MileLio.Topografia.Geometrias;

namespace RalmeRio.Interfaces.Topografia.Geometrias.Poligonos
{
    public interface IRepositorioPoligonoTriangulacion : IRepositorioGeometriaBase<Poligono, Superficie>
    {
        FormularioTriangulacion ObtenerFormularioTriangulacion(string Handle);
        Triangulacion ObtenerTriangulacion(string Handle);
        FormularioGeografico ObtenerFormularioGeografico(string Handle);
    }
}
