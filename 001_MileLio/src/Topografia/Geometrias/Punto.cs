using MileLio.AutoCAD;
using MileLio.BaseDatos;
using LiteDB;
using System;

namespace MileLio.Topografia.Geometrias
{
    public class Punto : GeometriaBase
    {
        public Tuple<double, double, double> Posicion { get; set; }

        /// <summary>
        /// The labels are references into collection "Texto"; the position is stored inline.
        /// </summary>
        [BsonRef(nameof(Texto))]
        public Texto[] Etiquetas { get; set; }
    }
}
