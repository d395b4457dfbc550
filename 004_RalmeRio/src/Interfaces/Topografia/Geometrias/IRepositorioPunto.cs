/*
 * Repository contract for Punto records under a Superficie. It adds a FormularioGeografico lookup
 * by handle, and a Punto lookup by identifier string rather than by handle.
 */
using RalmeRio.Interfaces;
using MileLio.Topografia;
using MileLio.Topografia.Formularios;
using MileLio.Topografia.Geometrias;

namespace RalmeRio.Interfaces.Topografia.Geometrias
{
    public interface IRepositorioPunto : IRepositorioGeometriaBase<Punto, Superficie>
    {
        FormularioGeografico ObtenerFormularioGeografico(string Handle);
        Punto ObtenerPorIdentificador(string Id);
    }
}
