/*
 * Repository contract for Polilinea records under a Superficie, adding a handle lookup of the
 * related FormularioGeografico.
 */
using RalmeRio.Interfaces;
using MileLio.Topografia;
using MileLio.Topografia.Formularios;
using MileLio.Topografia.Geometrias;

namespace RalmeRio.Interfaces.Topografia.Geometrias
{
    public interface IRepositorioPolilineaSuperficie : IRepositorioGeometriaBase<Polilinea, Superficie>
    {
        FormularioGeografico ObtenerFormularioGeografico(string Handle);
    }
}
