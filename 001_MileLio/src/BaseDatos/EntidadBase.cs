/*
 * Common base for the stored entities: BsonId makes Id the LiteDB document key, IdPadre points at
 * a parent document and FechaCreacion holds a timestamp.
 */
using LiteDB;
using System;

namespace MileLio.BaseDatos
{
    public class EntidadBase
    {
        [BsonId]
        public ObjectId Id { get; set; }
        public ObjectId IdPadre { get; set; }
        public DateTime FechaCreacion { get; set; }
    }
}
