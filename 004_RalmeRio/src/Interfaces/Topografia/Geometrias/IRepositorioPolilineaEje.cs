/*
 * Repository contract for Polilinea records under an Eje, adding a handle lookup of the related
 * FormularioEje.
 */
using RalmeRio.Interfaces;
using MileLio.Topografia;
using MileLio.Topografia.Formularios;
using MileLio.Topografia.Geometrias;

namespace RalmeRio.Interfaces.Topografia.Geometrias
{
    public interface IRepositorioPolilineaEje : IRepositorioGeometriaBase<Polilinea, Eje>
    {
        FormularioEje ObtenerFormularioEje (string Handle);
    }
}
