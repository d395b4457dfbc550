/*
 * Repository contract for CurvasNivel records. It offers handle lookups of the record and of the
 * related Superficie and Triangulacion, and returns a given record's grand-parent LiteDB ObjectId.
 */
using RalmeRio.Interfaces;
using MileLio.Topografia;
using LiteDB;

namespace RalmeRio.Interfaces.Topografia
{
    public interface IRepositorioCurvasNivel : IRepositorioBase<CurvasNivel>
    {
        CurvasNivel ObtenerCurvasNivel(string Handle);
        Superficie ObtenerSuperficie(string Handle);
        Triangulacion ObtenerTriangulacion(string Handle);
        ObjectId ObtenerIdGranPadre(CurvasNivel Curvas);
    }
}
