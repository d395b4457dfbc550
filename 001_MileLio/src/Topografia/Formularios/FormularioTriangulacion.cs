using MileLio.BaseDatos;
using MileLio.Topografia.Geometrias;
using LiteDB;
using System.Collections.Generic;

namespace MileLio.Topografia.Formularios
{
    public class FormularioTriangulacion : FormularioBase
    {
        public double DistanciaMaxima { get; set; }

        public double AnguloMinimo { get; set; }

        public double Tolerancia { get; set; }

        /// <summary>
        /// The collection name is "CurvasNivel", which differs from the property name.
        /// </summary>
        [BsonRef(nameof(CurvasNivel))]
        public CurvasNivel CurvasDeNivel { get; set; }
        
        [BsonRef (nameof(Triangulo))]
        public List<Geometrias.Triangulo> Triangulos { get; set; }

        [BsonRef(nameof(Punto))]
        public List<Geometrias.Punto> Puntos { get; set; }

        /// <summary>
        /// Outlines are stored in collection "Poligono" despite the property name Contornos.
        /// </summary>
        [BsonRef(nameof(Poligono))]
        public List<Geometrias.Poligono> Contornos { get; set; }
    }
}
