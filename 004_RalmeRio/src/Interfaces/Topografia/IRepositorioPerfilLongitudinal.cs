/*
 * Repository contract for PerfilLongitudinal records, returning the list of their names or one
 * record fetched by handle.
 */
using RalmeRio.Interfaces;
using MileLio.Topografia;
using System.Collections.Generic;

namespace RalmeRio.Interfaces.Topografia
{
    public interface IRepositorioPerfilLongitudinal : IRepositorioBase<PerfilLongitudinal>
    {
        List<string> ObtenerPerfilesLogitudinalesNombres();
        PerfilLongitudinal ObtenerPerfilLongitudinal(string Handle);
    }
}
