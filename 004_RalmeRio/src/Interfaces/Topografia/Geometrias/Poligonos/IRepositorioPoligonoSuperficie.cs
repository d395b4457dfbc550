/*
 * Repository contract for Poligono records under a Superficie, adding a handle lookup of the
 * related FormularioGeografico.
 */
using RalmeRio.Interfaces;
using MileLio.Topografia;
using MileLio.Topografia.Formularios;
using MileLio.Topografia.Geometrias;

namespace RalmeRio.Interfaces.Topografia.Geometrias.Poligonos
{
    public interface IRepositorioPoligonoSuperficie : IRepositorioGeometriaBase<Poligono, Superficie>
    {
        FormularioGeografico ObtenerFormularioGeografico(string Handle);
    }
}
