/*
 * Repository contract for Texto records under an Eje, built on IRepositorioGeometriaBase. It maps
 * a handle to the related FormularioSecciones, Seccion, FormularioEje or Seccionamientos.
 */
using RalmeRio.Interfaces;
using MileLio.AutoCAD;
using MileLio.Topografia;
using MileLio.Topografia.Extra;
using MileLio.Topografia.Formularios;

namespace RalmeRio.Interfaces.Topografia.Textos
{
    public interface IRepositorioTextoSeccion : IRepositorioGeometriaBase<Texto, Eje>
    {
        FormularioSecciones ObtenerFormularioSecciones(string Handle);
        Seccion ObtenerSeccion(string Handle);
        FormularioEje ObtenerFormularioEje(string Handle);
        Seccionamientos ObtenerSeccionamientos(string Handle);
    }
}
