/*
 * Repository contract for Linea records under an Eje. Each added lookup maps a handle to the
 * related FormularioPerfil, Perfil, FormularioEje or PerfilLongitudinal, beside the inherited
 * ones.
 */
using RalmeRio.Interfaces;
using MileLio.Topografia;
using MileLio.Topografia.Extra;
using MileLio.Topografia.Formularios;
using MileLio.Topografia.Geometrias;

namespace RalmeRio.Interfaces.Topografia.Geometrias.Lineas
{
    public interface IRepositorioLineaPerfilEje : IRepositorioGeometriaBase<Linea, Eje>
    {
        FormularioPerfil ObtenerFormularioPerfil(string Handle);
        Perfil ObtenerPerfil(string Handle);
        FormularioEje ObtenerFormularioEje(string Handle);
        PerfilLongitudinal ObtenerPerfilLongitudinal(string Handle);
    }
}
