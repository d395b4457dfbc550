using MileLio.AutoCAD;
using MileLio.BaseDatos;
using LiteDB;
using System;
using System.Collections.Generic;

namespace MileLio.Topografia.Geometrias
{
    public class Curva : GeometriaBase
    {
        public Tuple<double, double, double>[] Vertices { get; set; }

        /// <summary>
        /// The labels are references into "Texto", so unless included they load with only their
        /// ids.
        /// </summary>
        [BsonRef (nameof(Texto))]
        public List<Texto> Etiquetas { get; set; }
    }
}
