/*
 * A text entity with content, an integer Anclaje, an angle, a three-double position, a Handle and
 * an IdGranPadre link; it derives from EntidadBase, not TextoBase.
 */
using LiteDB;
using System;
using MileLio.BaseDatos;
using MileLio.Topografia.Geometrias;

namespace MileLio.AutoCAD
{
    public class Texto : EntidadBase
    {
        public ObjectId IdGranPadre { get; set; }
        public string Contenido { get; set; }
        public int Anclaje { get; set; }
        public double Angulo { get; set; }
        public Tuple<double, double, double> Posicion { get; set; }
        public string Handle { get; set; }
    }
}
