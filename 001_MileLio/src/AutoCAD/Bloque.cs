/*
 * Describes a block insertion kept as geometry: the block it names, its rotation and scale, the
 * source drawing, and base and insertion points as three-double tuples.
 */
using MileLio.BaseDatos;
using System;

namespace MileLio.AutoCAD
{
    public class Bloque : GeometriaBase
    {
        public string Nombre { get; set; }
        public string NombreBloque { get; set; }
        public double Rotacion { get; set; }
        public double Escala { get; set; }
        public string OrigenDWG { get; set; }
        public Tuple<double, double, double> PuntoBase { get; set; }
        public Tuple<double, double, double> PuntoInsercion { get; set; }
    }
}
