/*
 * Repository contract for Triangulacion records. It offers a string list from
 * ObtenerTriangulaciones, lookups of a record and its related Superficie by handle, and a given
 * record's grand-parent LiteDB ObjectId.
 */
using RalmeRio.Interfaces;
using MileLio.Topografia;
using LiteDB;
using System.Collections.Generic;

namespace RalmeRio.Interfaces.Topografia
{
    public interface IRepositorioTriangulacion : IRepositorioBase<Triangulacion>
    {
        List<string> ObtenerTriangulaciones();
        Triangulacion ObtenerTriangulacion(string Handle);
        Superficie ObtenerSuperficie(string Handle);
        ObjectId ObtenerIdGranPadre(Triangulacion Triangulacion);
    }
}
