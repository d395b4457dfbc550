/*
 * Repository contract for Texto records whose grand parent is a Superficie. From one handle it
 * resolves the related Curva, CurvasNivel or Triangulacion, or the FormularioCurvas,
 * FormularioTriangulacion and FormularioGeografico objects.
 */
using RalmeRio.Interfaces;
using MileLio.AutoCAD;
using MileLio.Topografia;
using MileLio.Topografia.Formularios;
using MileLio.Topografia.Geometrias;

namespace RalmeRio.Interfaces.Topografia.Textos
{
    public interface IRepositorioTextoCurvasNivel : IRepositorioTextoBase<Texto, Superficie>
    {
        Curva ObtenerCurva(string Handle);
        FormularioCurvas ObtenerFormularioCurvas(string Handle);
        CurvasNivel ObtenerCurvasNivel(string Handle);
        FormularioTriangulacion ObtenerFormularioTriangulacion(string Handle);
        Triangulacion ObtenerTriangulacion(string Handle);
        FormularioGeografico ObtenerFormularioGeografico(string Handle);
    }
}
