/*
 * Repository contract for Texto records under an Eje, built on IRepositorioTextoBase. It maps a
 * handle to the related FormularioPerfil, Perfil, FormularioEje or PerfilLongitudinal.
 */
using RalmeRio.Interfaces;
using MileLio.AutoCAD;
using MileLio.Topografia;
using MileLio.Topografia.Extra;
using MileLio.Topografia.Formularios;

namespace RalmeRio.Interfaces.Topografia.Textos
{
    public interface IRepositorioTextoPerfilEje : IRepositorioTextoBase<Texto, Eje>
    {
        FormularioPerfil ObtenerFormularioPerfil(string Handle);
        Perfil ObtenerPerfil(string Handle);
        FormularioEje ObtenerFormularioEje(string Handle);
        PerfilLongitudinal ObtenerPerfilLongitudinal(string Handle);
    }
}
