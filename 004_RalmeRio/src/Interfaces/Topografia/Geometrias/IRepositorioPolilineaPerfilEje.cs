/*
 * Repository contract for Polilinea records under an Eje. From a handle it resolves the related
 * Perfil, PerfilLongitudinal, FormularioPerfil and FormularioEje, alongside the inherited lookups.
 */
using RalmeRio.Interfaces;
using MileLio.Topografia;
using MileLio.Topografia.Extra;
using MileLio.Topografia.Formularios;
using MileLio.Topografia.Geometrias;

namespace RalmeRio.Interfaces.Topografia.Geometrias
{
    public interface IRepositorioPolilineaPerfilEje : IRepositorioGeometriaBase<Polilinea, Eje>
    {
        FormularioPerfil ObtenerFormularioPerfil(string Handle);
        Perfil ObtenerPerfil(string Handle);
        PerfilLongitudinal ObtenerPerfilLongitudinal(string Handle);
        FormularioEje ObtenerFormularioEje(string Handle);
    }
}
