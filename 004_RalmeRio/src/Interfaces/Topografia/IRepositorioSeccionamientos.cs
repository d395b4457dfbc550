/*
 * Repository contract for Seccionamientos records, returning the list of their names or one record
 * fetched by handle.
 */
using RalmeRio.Interfaces;
using MileLio.Topografia;
using System.Collections.Generic;

namespace RalmeRio.Interfaces.Topografia
{
    public interface IRepositorioSeccionamientos : IRepositorioBase<Seccionamientos>
    {
        List<string> ObtenerSeccionamientosNombres();
        Seccionamientos ObtenerSeccionamientos(string Handle);
    }
}
