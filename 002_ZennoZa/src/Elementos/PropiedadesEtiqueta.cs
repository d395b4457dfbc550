/*
 * Computes the geometry of a node label from its structure: the centre, a radius wide enough for
 * the widest of four text rows, row insertion points, and three horizontal chords between rows.
 */
using Autodesk.AutoCAD.DatabaseServices;
using Autodesk.AutoCAD.Geometry;
using MileLio.SPE.DTO;
using System;
using System.Linq;

namespace ZennoZa.Elementos
{
    /// <summary>
    /// Lays out a node label: a circle around the origin holding four rows of text (node number,
    /// piezometric head, ground level, height) split by three chords.
    /// </summary>
    public class PropiedadesEtiqueta
    {
        readonly EstructuraEtiquetaConexion E;
        readonly double Fila;

        public PropiedadesEtiqueta(EstructuraEtiquetaConexion Estructura)
        {
            E = Estructura;
            Fila = E.HeigthTxT * 1.5;
        }

        public Tuple<double, double, double> CentroTuple() => new Tuple<double, double, double>(E.OrgX, E.OrgY, 0);

        public double Radio()
        {
            double Ancho = new[] { E.MedEtiquetaSuperior, E.MedEtiquetaMediaA, E.MedEtiquetaMediaB, E.MedEtiquetaInferior }.Max();
            // The radius reaches the corner of a box half the widest row wide and two rows tall;
            // width 8 with Fila 1.5 gives sqrt(16 + 9) = 5.
            return Math.Sqrt(Math.Pow(Ancho / 2, 2) + Math.Pow(2 * Fila, 2));
        }

        /// <summary>
        /// Row i starts (2 - i) rows above the origin, lowered by half the spare row space; i = 0
        /// with text height 1 gives 3 - 0.25 = 2.75.
        /// </summary>
        Point3d Texto(int i) => new Point3d(E.OrgX, E.OrgY + (2 - i) * Fila - (Fila - E.HeigthTxT) / 2, 0);
        public Point3d Pos_EtiquetaSuperior() => Texto(0);
        public Point3d Pos_EtiquetaMediaA() => Texto(1);
        public Point3d Pos_EtiquetaMediaB() => Texto(2);
        public Point3d Pos_EtiquetaInferior() => Texto(3);

        Line Cuerda(int i)
        {
            // Chords sit at y = Fila, 0 and -Fila, and their half-length comes from the circle
            // equation; Max keeps Sqrt from returning NaN when the radius is below |y|.
            double y = (1 - i) * Fila, x = Math.Sqrt(Math.Max(Math.Pow(Radio(), 2) - y * y, 0));
            return new Line(new Point3d(E.OrgX - x, E.OrgY + y, 0), new Point3d(E.OrgX + x, E.OrgY + y, 0));
        }
        public Line LineaSup() => Cuerda(0);
        public Line LineaMed() => Cuerda(1);
        public Line LineaInf() => Cuerda(2);
    }
}
