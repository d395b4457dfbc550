/*
 * Repository contract for Circulo records whose grand parent is an Eje. Each added lookup maps a
 * handle to the related Seccion, Seccionamientos, FormularioSecciones or FormularioEje.
 */
using RalmeRio.Interfaces;
using MileLio.Topografia;
using MileLio.Topografia.Extra;
using MileLio.Topografia.Formularios;
using MileLio.Topografia.Geometrias;

namespace RalmeRio.Interfaces.Topografia.Geometrias
{
    public interface IRepositorioCirculoT : IRepositorioGeometriaBase<Circulo, Eje>
    {
        Seccion ObtenerSeccion(string Handle);
        Seccionamientos ObtenerSeccionamientos(string Handle);
        FormularioSecciones ObtenerFormularioSeccionamientos(string Handle);
        FormularioEje ObtenerFormularioEje(string Handle);
    }
}
