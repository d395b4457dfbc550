using MileLio.BaseDatos;
using System;

namespace MileLio.Topografia.Geometrias
{
    /// <summary>
    /// Stored in collection "Circulo" when Seccion references it through Instalaciones or Dren.
    /// </summary>
    public class Circulo :  GeometriaBase
    {
        public double Radio { get; set; }
        public Tuple<double, double, double> Centro { get; set; }
    }
}
