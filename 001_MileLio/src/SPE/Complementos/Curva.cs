/*
 * A named, typed curve whose Puntos list holds its points as pairs of doubles, in list order.
 */
using MileLio.BaseDatos;
using System;
using System.Collections.Generic;

namespace MileLio.SPE.Complementos
{
    public class Curva : EntidadBase
    {
        public string Nombre { get; set; }
        public string Tipo { get; set; }
        public string Descripcion { get; set; }
        public List<Tuple<double, double>> Puntos { get; set; }
    }
}
