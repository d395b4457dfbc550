/*
 * Builds cross-section profiles from a triangulated surface and a section axis, and draws them in
 * the current AutoCAD space. InterseccionesPerfil samples the surface along the axis line and
 * returns (distance along axis, elevation) pairs sorted by distance. CrearPerfilSeccion sizes a
 * frame from margins and extremes, then draws the axis marker, the chainage label and the profile
 * polyline from those pairs. ComprobacionTriangulacion and CalcularElevacion supply the
 * point-in-triangle test and the plane interpolation, and Formato writes chainages as km+metres.
 * The remaining methods read sections, triangulations and axes from the shared data service.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Autodesk.AutoCAD.ApplicationServices.Core;
using Autodesk.AutoCAD.DatabaseServices;
using Autodesk.AutoCAD.EditorInput;
using Autodesk.AutoCAD.Geometry;
using Dreambuild.AutoCAD;
using RalmeRio;
using MileLio.Topografia;
using MileLio.Topografia.Extra;
using MileLio.Topografia.Geometrias;
using TorraRix;

namespace TorraRix
{
    public class FuncionesSeccionamientos
    {
        /// <summary>
        /// Data service shared through AccesoDB.Instancia; the lookup methods below read their
        /// repositories from it.
        /// </summary>
        ServicioDatosT SD;
        public FuncionesSeccionamientos()
        {
            SD = AccesoDB.Instancia;
        }

        public List<string> ObtenerSeccionamientos()
        {
            return SD.RepositorioSeccionamientos.ObtenerSeccionamientosNombres();
        }

        public Seccionamientos ObtenerSeccionamientos(ObjectId id)
        {
            // Sections are keyed by the entity handle written as its decimal integer string, not
            // in the hexadecimal form AutoCAD displays.
            return SD.RepositorioSeccionamientos.ObtenerSeccionamientos(id.Handle.Value.ToString());
        }

        public Triangulacion ObtenerTriangulacion(LiteDB.ObjectId Id)
        {
            return SD.RepositorioTriangulacion.EncontrarPorId(Id);
        }

        public Eje ObtenerEje(LiteDB.ObjectId Id)
        {
            return SD.RepositorioEje.EncontrarPorId(Id);
        }

        /// <summary>
        /// Checks that the frame is large enough for the section, then draws it. Frame width is
        /// Holguras[0] + ceil(|Izquierda+Derecha| + 2) + Holguras[1], and height is Holguras[3] +
        /// ceil(|Max-Min|) + Holguras[2]. For example, Max 105.2, Min 100, Holguras {5,1,3,2},
        /// Izquierda 10 and Derecha 12 give height 2+6+3 = 11 and width 5+24+1 = 30.
        /// </summary>
        public void CrearPerfilSeccion(Point3d Origen, double Max, double Min, double Izquierda, double Derecha, double[] Holguras, double[] Reticulas, List<Triangulo> Triangulos, List<Tuple<double,double>> DistanciaElevacion, Cadenamiento Cadenamiento)
        {
            double dx = (Math.Ceiling(Izquierda + Holguras[0] + 1) - Reticulas[0])*-1;
            double HPerfil = Math.Abs(Min - Holguras[1]);
            double Diferencia = Math.Ceiling(Math.Abs(Max - Min));
            Interaction.WriteLine("si entré 1.2");
            // Only Max equal to Min gives 0 here, since the ceiling of an absolute value is never
            // negative; such a flat range draws nothing.
            if (Diferencia <= 0) return;
            Interaction.WriteLine("Si entré 2.1");
            double RX = Holguras[3] + Diferencia + Holguras[2];
            // A height below the minimum Reticulas[1] stops the method before anything is added to
            // the drawing.
            if (RX < Reticulas[1]) return;
            Interaction.WriteLine("Si entré 2.2");
            double RY = Holguras[0] + Math.Ceiling(Math.Abs(Izquierda+Derecha) + 2) + Holguras[1];
            // Likewise a width below Reticulas[0] stops it; because every check runs before
            // drawing, a rejected frame leaves no partial geometry.
            if (RY < Reticulas[0]) return;
            Interaction.WriteLine("Si entré 2.3");

            // RY is passed as the horizontal size and RX as the vertical size, matching how
            // AgregarPerfil uses Holguras[0] as the left offset and Holguras[3] as the bottom
            // offset.
            AgregarAditamentosSecciones(Origen, RY, RX, Cadenamiento.Distancia);
            AgregarPerfil(Origen, DistanciaElevacion, Holguras);
        }
        /// <summary>
        /// Draws the axis marker and chainage label for a frame LongitudX wide and LongitudY high
        /// whose lower-left corner is Origen.
        /// </summary>
        public void AgregarAditamentosSecciones(Point3d Origen,double LongitudX,double LongitudY,double Distancia)
        {
            double tHeight = 1.5;
            // Vertical line at mid-width, rising from the frame bottom to 0.3 text heights (0.45
            // units with tHeight 1.5) above the top, so the label placed at its end sits above the
            // frame.
            Line Eje = new Line()
            {
                StartPoint = new Point3d(Origen.X+ LongitudX/2, Origen.Y,Origen.Z),
                EndPoint = new Point3d(Origen.X + LongitudX / 2, Origen.Y + LongitudY+ tHeight * 0.3,Origen.Z),
                LineWeight = LineWeight.LineWeight009
            };
            Draw.AddToCurrentSpace(Eje);
            MText Texto = new MText()
            {
                Contents = "EJE",
                Location = Eje.EndPoint,
                Attachment = AttachmentPoint.BottomCenter,
                TextHeight = tHeight,
            };
            Draw.AddToCurrentSpace(Texto);
            // The chainage text sits at the right edge at the same height as the axis label and is
            // bottom-centred, so it also stays above the frame.
            MText TextoCantidad = new MText()
            {
                Contents = Formato(Distancia),
                Location = new Point3d(Origen.X+LongitudX, Origen.Y + LongitudY + tHeight * 0.3, Origen.Z),
                Attachment = AttachmentPoint.BottomCenter,
                TextHeight = tHeight,
            };
            Draw.AddToCurrentSpace(TextoCantidad);
        }

        public void AgregarPerfil(Point3d Origen, List<Tuple<double, double>> DistanciaElevacion,double[] Holguras)
        {
            // Shifts the origin by the left and bottom margins; each pair's distance becomes the X
            // offset and its elevation is added as is to Y.
            Origen = new Point3d(Origen.X + Holguras[0], Origen.Y + Holguras[3], Origen.Z);
            Polyline Linea = new Polyline(DistanciaElevacion.Count);
            for(int i = 0; i< DistanciaElevacion.Count; i++)
            {
                Linea.AddVertexAt(i, new Point2d(Origen.X + DistanciaElevacion[i].Item1, Origen.Y + DistanciaElevacion[i].Item2), 0, 0, 0);
            }
            // Fewer than two pairs give no segment, so the polyline is only added when it has at
            // least two vertices.
            if(Linea.NumberOfVertices >= 2) Draw.AddToCurrentSpace(Linea);
        }


                
        /// <summary>
        /// Samples the surface along the line with ObjectId Id by merging three sources of points.
        /// Axis vertices inside a triangle get that triangle's interpolated elevation, axis
        /// vertices outside every triangle keep their own Z, and crossings of the axis with
        /// triangle faces come from IntersectWith. Each point is then measured by distance along
        /// the axis, and the pairs are returned sorted by that distance.
        /// </summary>
        public List<Tuple<double, double>> InterseccionesPerfil(List<Triangulo> Trian, Cadenamiento Cadenamiento, ObjectId Id)
        {
            List<Face> Triangulos = Conversion.TriangulosToFaces(Trian);
            Polyline PolilineaEje = Algorithms.ToPolyline(QuickSelection.QOpenForRead<Line>(Id));
            Point3dCollection Colission = new Point3dCollection();
            List<Point3d> Puntos = new List<Point3d>();
            List<Point3d> Interseccion = new List<Point3d>();
            List<Tuple<double, double>> PuntosDimension = new List<Tuple<double, double>>();
            double Z = 0;

            Plane Plane = new Plane();
            var T = Application.DocumentManager.MdiActiveDocument.Editor.CurrentUserCoordinateSystem;
            CoordinateSystem3d csys = new CoordinateSystem3d();
            csys = T.CoordinateSystem3d;
            // The axis vertices are collected once and then rechecked against every face.
            foreach(Point3d Punto in Algorithms.GetPolyPoints(PolilineaEje))
            {
                Puntos.Add(Punto);
            }
            foreach(Face TRI in Triangulos) 
            {
                Plane = new Plane(TRI.GetVertexAt(0), csys.Xaxis, csys.Yaxis);

                // OnBothOperands keeps only crossings within both the face and the axis; the plane is
                // built through the face's first vertex using the current UCS axes.
                TRI.IntersectWith(PolilineaEje, Intersect.OnBothOperands, Plane,Colission, IntPtr.Zero, IntPtr.Zero);

                // A vertex on an edge shared by two triangles passes the test for both and is
                // added twice; the Distinct below drops the copies that come out equal.
                foreach (Point3d Vertices in Puntos)
                {
                    if(ComprobacionTriangulacion(Vertices, TRI.GetVertexAt(0), TRI.GetVertexAt(1), TRI.GetVertexAt(2)))
                    {
                        Z = Convert.ToDouble(CalcularElevacion(Vertices, TRI.GetVertexAt(0), TRI.GetVertexAt(1), TRI.GetVertexAt(2)));
                        Interseccion.Add(new Point3d(Vertices.X,Vertices.Y, Math.Round(Z,3)));
                    }
                }
            }
            foreach (var Punto in Puntos)
            {
                // Matching is by exact X and Y, so an axis vertex that already has a surface
                // elevation is not added again with its original Z.
                if (!Interseccion.Exists(x => x.X == Punto.X && x.Y == Punto.Y))
                {
                    Interseccion.Add(Punto);
                }
            }
            // Collision points accumulate across all faces in one collection. Distinct removes
            // exact repeats from faces that share a crossing, and the second Distinct covers
            // overlaps between the three sources.
            Interseccion.AddRange(Colission.Cast<Point3d>().Distinct().ToList());
            Interseccion = Interseccion.Distinct().ToList();

            double Disstancia = 0;
            foreach (var Punto in Interseccion)
            {
                Disstancia = 0;
                // GetDistAtPoint throws for points off the curve, so such points are plotted at
                // distance 0 instead of being dropped.
                Point3d EnEje = new Point3d(Punto.X, Punto.Y, PolilineaEje.Elevation);
                // The point is flattened to the polyline's elevation so that GetDistAtPoint
                // measures only its plan position.
                if (IsPointOnCurveGDAP(PolilineaEje, EnEje)) Disstancia = PolilineaEje.GetDistAtPoint(EnEje);
                PuntosDimension.Add(new Tuple<double, double>(Math.Round(Disstancia, 3), Math.Round(Punto.Z, 3)));

            }
            // With no points at all, a flat profile at elevation 0 spanning the axis length is
            // returned, so callers still get two vertices.
            if (PuntosDimension.Count <= 0)
            {
                PuntosDimension.Add(new Tuple<double, double>(0, 0));
                PuntosDimension.Add(new Tuple<double, double>(PolilineaEje.Length, 0));
            }
            // Sorting by distance orders the vertices for AgregarPerfil, which connects them in
            // list order.
            List<Tuple<double, double>> Finales = PuntosDimension.OrderBy(x => x.Item1).ToList();
            return Finales;
        }

        public List<Tuple<double,double>> DistanciaElevaciones(List<Triangulo> Triangulos,Cadenamiento Cadenamiento)
        {
            return null;
        }

        /// <summary>
        /// Tests whether a point lies on the curve by calling GetDistAtPoint and treating any
        /// exception as meaning off the curve.
        /// </summary>
        public static bool IsPointOnCurveGDAP(Curve cv, Point3d pt)
        {
            try
            {
                cv.GetDistAtPoint(pt);
                return true;
            }
            catch
            {
                return false;
            }
        }

        /// <summary>
        /// Point-in-triangle test in plan (X and Y only) using unnormalised barycentric coordinates
        /// relative to point2. n is twice the signed area, and a and b are the weights of point0
        /// and point1 scaled by n. For triangle (0,0),(1,0),(0,1) and point (0.25,0.25), n = 1, a =
        /// 0.5 and b = 0.25; a+b = 0.75 ≤ 1, so the point is inside.
        /// </summary>
        public static bool ComprobacionTriangulacion(Point3d point, Point3d point0, Point3d point1, Point3d point2)
        {
            double s = point.X - point2.X;
            double t = point.Y - point2.Y;

            double aa = point2.X - point1.X;
            double ab = point1.Y - point2.Y;

            double n = ab * (point0.X - point2.X) + aa* (point0.Y - point2.Y);
            double a = ab*s + aa*t;
            double b = (point2.Y - point0.Y)*s + (point0.X - point2.X)*t;

            // The sign of n follows the vertex winding, so the inequalities flip for clockwise
            // triangles; points on the edges count as inside. A degenerate triangle (n = 0)
            // accepts only points where a and b are both 0.
            if(n < 0) return a <= 0 && b <= 0 && a + b >= n;

            else return a >= 0 && b >= 0 && a + b <= n;

        }

        /// <summary>
        /// Interpolates the elevation at point's X and Y on the plane through the three vertices,
        /// in decimal arithmetic, rounded to 3 decimals. For example, vertices
        /// (0,0,0),(1,0,1),(0,1,2) give A = -1, B = -2, C = 1 and D = 0, so at (0.5,0.25) Z =
        /// -(-0.5 - 0.5)/1 = 1.000.
        /// </summary>
        public static decimal CalcularElevacion(Point3d point, Point3d point0, Point3d point1, Point3d point2)
        {
            decimal A, B, C, D;

            // Casting a double outside decimal's range, such as NaN or infinity, throws
            // OverflowException.
            decimal x1 = (decimal)point0.X;
            decimal x2 = (decimal)point1.X;
            decimal x3 = (decimal)point2.X;

            decimal y1 = (decimal)point0.Y;
            decimal y2 = (decimal)point1.Y;
            decimal y3 = (decimal)point2.Y;

            decimal z1 = (decimal)point0.Z;
            decimal z2 = (decimal)point1.Z;
            decimal z3 = (decimal)point2.Z;

            decimal px = (decimal)point.X;
            decimal py = (decimal)point.Y;

            // A, B and C are the components of the plane normal (the cross product of two edges),
            // and D places the plane through the vertices.
            A = y1 * (z2 - z3) + y2 * (z3 - z1) + y3 * (z1 - z2);
            B = z1 * (x2 - x3) + z2 * (x3 - x1) + z3 * (x1 - x2);
            C = x1 * (y2 - y3) + x2 * (y3 - y1) + x3 * (y1 - y2);
            D = -x1 * (y2 * z3 - y3 * z2) - x2 * (y3 * z1 - y1 * z3) - x3 * (y1 * z2 - y2 * z1);

            // C is twice the triangle's signed area in plan; a triangle that is vertical or
            // collapsed in plan makes C 0, and the decimal division then throws
            // DivideByZeroException.
            decimal Z = -((A * px) + (B * py) + D) / C;

            return Math.Round(Z, 3);
        }

        /// <summary>
        /// Formats a distance in metres as kilometre+metres: 1234.5 gives 1+234.50 and 5.25 gives
        /// 0+005.25. Floor makes negative distances count from the next lower kilometre, so -250
        /// gives -1+750.00. ToString("F") uses the current culture's decimal separator and decimal
        /// digit count.
        /// </summary>
        internal string Formato(double Distancia)
        {
            double KM = Math.Floor(Distancia / 1000);

            double r1 = Math.Abs(Distancia - (KM * 1000));

            // The zero padding keeps three integer digits in the metre part: values below 10 get
            // two zeros and values below 100 get one.
            if(r1 == 0) return KM + "+000.00";
            else if(r1 < 10) return KM + "+00" + r1.ToString("F");
            else if(r1 < 100) return KM + "+0" + r1.ToString("F");
            else return KM + "+" + r1.ToString("F");
        }

    }
}
