/*
 * Repository contract for Superficie records, returning their names as a list or one Superficie by
 * handle.
 */
using RalmeRio.Interfaces;
using MileLio.Topografia;
using System.Collections.Generic;

namespace RalmeRio.Interfaces.Topografia
{
    public interface IRepositorioSuperficie : IRepositorioBase<Superficie>
    {
        List<string> ObtenerSuperficiesNombres();
        Superficie ObtenerSuperficie(string Handle);
    }
}
