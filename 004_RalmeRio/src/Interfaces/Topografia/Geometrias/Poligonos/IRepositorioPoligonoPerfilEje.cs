/*
 * Repository contract for Poligono records whose grand parent is an Eje. Each added method maps a
 * handle to the related FormularioPerfil, Perfil, PerfilLongitudinal or FormularioEje.
 */
using RalmeRio.Interfaces;
using MileLio.Topografia;
using MileLio.Topografia.Extra;
using MileLio.Topografia.Formularios;
using MileLio.Topografia.Geometrias;

namespace RalmeRio.Interfaces.Topografia.Geometrias.Poligonos
{
    public interface IRepositorioPoligonoPerfilEje : IRepositorioGeometriaBase<Poligono, Eje>
    {
        FormularioPerfil ObtenerFormularioPerfil(string Handle);
        Perfil ObtenerPerfil(string Handle);
        PerfilLongitudinal ObtenerPerfilLongitudinal(string Handle);
        FormularioEje ObtenerFormularioEje(string Handle);
    }
}
