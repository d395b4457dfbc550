/*
 * Repository contract for Texto records under a Superficie. It resolves the related Punto or
 * FormularioGeografico from a handle, and finds a Texto by its content string instead of a handle.
 */
using RalmeRio.Interfaces;
using MileLio.AutoCAD;
using MileLio.Topografia;
using MileLio.Topografia.Formularios;
using MileLio.Topografia.Geometrias;

namespace RalmeRio.Interfaces.Topografia.Textos
{
    public interface IRepositorioTextoPunto : IRepositorioTextoBase<Texto, Superficie>
    {
        Punto ObtenerPunto(string Handle);
        FormularioGeografico ObtenerFormularioGeografico(string Handle);
        Texto ObtenerPorContenido(string Contenido);
    }
}
