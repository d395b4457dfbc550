/*
 * Text counterpart of IRepositorioGeometriaBase, declaring the same three members, with K as the
 * grand-parent type of a stored T.
 */
using LiteDB;
using System.Collections.Generic;

namespace RalmeRio.Interfaces
{
    public interface IRepositorioTextoBase<T, K> : IRepositorioBase<T>
    {
        K ObtenerGranPadre(string Handle);
        T ObtenerPorHandle(string Handle);
        List<T> ObtenerLista(List<string> Handles, ObjectId IdGranPadre);
    }
}
