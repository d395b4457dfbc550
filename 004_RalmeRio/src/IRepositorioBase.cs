/*
 * Generic storage contract keyed by LiteDB ObjectId: create, list all, find by id, update, and
 * delete, with the last two returning a success flag.
 */
using MileLio.AutoCAD;
using MileLio.BaseDatos;
using LiteDB;
using System.Collections.Generic;


namespace RalmeRio
{
    public interface IRepositorioBase<T>
    {
        T Crear(T Objecto);

        List<T> Todos();

        T EncontrarPorId(ObjectId id);

        bool Actualizar(T Entidad);

        bool Eliminar(ObjectId id);
    }
}
