/*
 * Repository contract for Curva records whose grand parent is a Superficie. From a handle it
 * resolves the related Triangulacion and CurvasNivel, and the FormularioCurvas,
 * FormularioTriangulacion and FormularioGeografico objects.
 */
using RalmeRio.Interfaces;
using MileLio.Topografia;
using MileLio.Topografia.Formularios;
using MileLio.Topografia.Geometrias;

namespace RalmeRio.Interfaces.Topografia.Geometrias
{
    public interface IRepositorioCurva : IRepositorioGeometriaBase<Curva, Superficie>
    {
        Triangulacion ObtenerTriangulacion(string Handle);
        FormularioCurvas ObtenerFormularioCurvas(string Handle);
        CurvasNivel ObtenerCurvasNivel(string Handle);
        FormularioTriangulacion ObtenerFormularioTriangulacion(string Handle);
        FormularioGeografico ObtenerFormularioGeografico(string Handle);
    }
}
