using MileLio.BaseDatos;
using System.Collections.Generic;
using LiteDB;
using MileLio.Topografia.Geometrias;

namespace MileLio.Topografia.Formularios
{
    public class FormularioGeografico : FormularioBase
    {
        public int Indice { get; set; }

        /// <summary>
        /// Stored inline as a plain array, not as a reference.
        /// </summary>
        public bool[] PintarEtiquetas { get; set; }

        /// <summary>
        /// nameof gives the collection "Triangulacion", whose documents reference their own
        /// FormularioTriangulacion in turn.
        /// </summary>
        [BsonRef(nameof(Triangulacion))]
        public List<MileLio.Topografia.Triangulacion> Triangulaciones { get; set; }

        [BsonRef(nameof(Punto))]
        public List<MileLio.Topografia.Geometrias.Punto> Puntos { get; set; }

        [BsonRef(nameof(Polilinea))]
        public List<MileLio.Topografia.Geometrias.Polilinea> Polilineas { get; set; }

        /// <summary>
        /// Polygons live in collection "Poligono", the same collection
        /// FormularioTriangulacion.Contornos uses.
        /// </summary>
        [BsonRef (nameof(Poligono))]
        public List<MileLio.Topografia.Geometrias.Poligono> Poligonos { get; set; }
    }
}
