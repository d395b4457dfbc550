/*
 * Generic contract layered on IRepositorioBase<T>, where T is the stored geometry and K its
 * grand-parent type.
 */
using LiteDB;
using System.Collections.Generic;

namespace RalmeRio.Interfaces
{
    public interface IRepositorioGeometriaBase<T, K> : IRepositorioBase<T>
    {
        K ObtenerGranPadre(string Handle);
        T ObtenerPorHandle(string Handle);
        /// <summary>
        /// Takes a list of handles together with the grand parent's LiteDB ObjectId.
        /// </summary>
        List<T> ObtenerLista(List<string> Handles, ObjectId IdGranPadre);
    }
}
