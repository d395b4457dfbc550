/*
 * Repository contract for Texto records whose grand parent is a CuadroConstruccion, adding a
 * handle lookup of the related FormularioCuadro.
 */
using RalmeRio.Interfaces;
using MileLio.AutoCAD;
using MileLio.Topografia;
using MileLio.Topografia.Formularios;

namespace RalmeRio.Interfaces.Topografia.Textos
{
    public interface IRepositorioTextoCuadro : IRepositorioTextoBase<Texto, CuadroConstruccion>
    {
        FormularioCuadro ObtenerFormularioCuadro(string Handle);
    }
}
