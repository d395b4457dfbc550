using MileLio.BaseDatos;
using System;

namespace MileLio.Topografia.Geometrias
{
    /// <summary>
    /// Each triangle is its own document, with its three vertices stored inline.
    /// </summary>
    public class Triangulo : GeometriaBase
    {
        public Tuple<double, double, double> Vertice1 { get; set; }

        public Tuple<double, double, double> Vertice2 { get; set; }

        public Tuple<double, double, double> Vertice3 { get; set; }
    }
}
