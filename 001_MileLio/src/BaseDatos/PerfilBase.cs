/*
 * A profile drawing made of references: lines, graduation texts, a framing polygon and profile
 * polylines, each loaded from its own LiteDB collection.
 */
using LiteDB;
using System.Collections.Generic;
using MileLio.Topografia.Geometrias;
using MileLio.AutoCAD;

namespace MileLio.BaseDatos
{
    public class PerfilBase : EntidadBase
    {
        [BsonRef("Linea")]
        public List<Linea> Lineas { get; set; }
        [BsonRef("Texto")]
        public List<Texto> Graduacion { get; set; }
        [BsonRef("Poligono")]
        public Poligono Marco { get; set; }
        [BsonRef("Polilinea")]
        public List<Polilinea> Perfiles { get; set; }
    }
}
