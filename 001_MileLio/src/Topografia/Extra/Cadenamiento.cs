using MileLio.AutoCAD;
using MileLio.BaseDatos;
using MileLio.Topografia.Geometrias;
using LiteDB;
using System;

namespace MileLio.Topografia.Extra
{
    public class Cadenamiento : EntidadBase
    {
        /// <summary>
        /// Only the line's id is stored, in collection "Linea".
        /// </summary>
        [BsonRef(nameof(Linea))]
        public Linea Linea { get; set; }

        public double Distancia { get; set; }

        public double Angulo { get; set; }

        public double AnchoPerfil { get; set; }

        public double LargoPerfil { get; set; }

        /// <summary>
        /// Stored inline.
        /// </summary>
        public Tuple<double, double, double> Origen { get; set; }

        /// <summary>
        /// The label is a reference into collection "Texto".
        /// </summary>
        [BsonRef(nameof(Texto))]
        public Texto Etiqueta { get; set; }
    }
}
