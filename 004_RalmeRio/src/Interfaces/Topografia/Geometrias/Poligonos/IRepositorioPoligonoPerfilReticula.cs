/*
 * Repository contract for Poligono records under a Reticula, adding handle lookups of the related
 * FormularioReticula and Perfil, beside the inherited ones.
 */
using RalmeRio.Interfaces;
using MileLio.Topografia;
using MileLio.Topografia.Extra;
using MileLio.Topografia.Formularios;
using MileLio.Topografia.Geometrias;

namespace RalmeRio.Interfaces.Topografia.Geometrias.Poligonos
{
    public interface IRepositorioPoligonoPerfilReticula : IRepositorioGeometriaBase<Poligono, Reticula>
    {
        FormularioReticula ObtenerFormularioReticula(string Handle);
        Perfil ObtenerPerfil(string Handle);
    }
}
