/*
 * Repository contract for Cadenamiento records, fetching one by handle or several from a list of
 * handles.
 */
using MileLio.Topografia.Extra;
using System.Collections.Generic;

namespace RalmeRio.Interfaces.Topografia.Extra
{
    public interface IRepositorioCadenamiento : IRepositorioBase<Cadenamiento>
    {
        Cadenamiento ObtenerPorHandle(string Handle);
        List<Cadenamiento> ObtenerCadenamientos(List<string> Handles);
    }
}
