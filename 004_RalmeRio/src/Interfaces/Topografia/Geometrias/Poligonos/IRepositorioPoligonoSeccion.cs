/*
 * Repository contract for Poligono records whose grand parent is an Eje. Each added method maps a
 * handle to the related FormularioSecciones, Seccion, FormularioEje or Seccionamientos.
 */
using RalmeRio.Interfaces;
using MileLio.Topografia;
using MileLio.Topografia.Extra;
using MileLio.Topografia.Formularios;
using MileLio.Topografia.Geometrias;

namespace RalmeRio.Interfaces.Topografia.Geometrias.Poligonos
{
    public interface IRepositorioPoligonoSeccion : IRepositorioGeometriaBase<Poligono, Eje>
    {
        FormularioSecciones ObtenerFormularioSecciones(string Handle);
        Seccion ObtenerSeccion(string Handle);
        FormularioEje ObtenerFormularioEje(string Handle);
        Seccionamientos ObtenerSeccionamientos(string Handle);
    }
}
