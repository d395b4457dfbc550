/*
 * A dimension built on TextoBase: start, end and dimension-line points as three-double tuples,
 * plus its Texto and EstiloDimension kept as LiteDB references, so they come back filled only when
 * a query includes them.
 */
using MileLio.BaseDatos;
using LiteDB;
using System;

namespace MileLio.AutoCAD
{
    public class Dimension : TextoBase
    {
        public Tuple<double, double, double> PuntoInicial { get; set; }
        public Tuple<double, double, double> PuntoFinal { get; set; }
        public Tuple<double, double, double> DimLinePoint { get; set; }
        [BsonRef("Texto")]
        public Texto Texto { get; set; }
        [BsonRef("EstiloDimension")]
        public EstiloDimension EstiloDimension { get; set; }
        public double Dimgap { get; set; } //texto.Posicion (desplazamiento horizontal dimtih=false)
    }
}
