/*
 * Repository contract for Eje records, listing Eje names and fetching one Eje by handle.
 */
using RalmeRio.Interfaces;
using MileLio.Topografia;
using System.Collections.Generic;

namespace RalmeRio.Interfaces.Topografia
{
    public interface IRepositorioEje : IRepositorioBase<Eje>
    {
        List<string> ObtenerEjesNombres();
        Eje ObtenerEje(string Handle);
    }
}
