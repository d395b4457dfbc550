/*
 * Builds a terrain surface and contour lines from 3D survey points for AutoCAD. Points are
 * triangulated in plan with Triangle.NET's Dwyer Delaunay mesher, with each vertex carrying its
 * height, and the triangles become AutoCAD Face entities after a filter on angles and edge
 * lengths. CurvasDeNivel takes such faces and picks level heights at a fixed spacing between the
 * lowest and highest vertex. It interpolates where each level crosses each triangle edge and links
 * crossings of the same level within a face into segments. The segments are then joined in plan
 * and rebuilt as 3D polylines or splines with their heights restored.
 */
using System;
using System.Collections.Generic;
using System.Linq;

using Autodesk.AutoCAD.Geometry;
using Autodesk.AutoCAD.DatabaseServices;
using TriangleNet.Geometry;
using TriangleNet.Meshing;
using TriangleNet.Meshing.Algorithm;
using TriangleNet.Voronoi;

using GE = GeometryExtensions;
using Vertex = TriangleNet.Geometry.Vertex;

namespace BraroMex
{
    /// <summary>
    /// Holds no state; every method works only on its arguments and its own locals.
    /// </summary>
    static class Topografia
    {
        /// <summary>
        /// Triangle.NET vertices hold only X and Y, so this subclass carries each input point's
        /// height through the mesher. The code casts the vertices of the output triangles back to
        /// this type, so the objects passed in are the ones read back out.
        /// </summary>
        class Vertex3D : Vertex
        {
            /// <summary>
            /// Height of the point; the base vertex, and so the triangulation, has only X and Y.
            /// </summary>
            internal double Z;

            public Vertex3D(double X, double Y, double Z) : base (X, Y)
            {
                this.Z = Z;
            }
        }

        /// <summary>
        /// Returns one face per accepted triangle. A triangle is kept only if each corner angle is
        /// at least AnguloMinimo and each of its three edges, measured in 3D, is strictly shorter
        /// than DistanciaMaxima. The angle is in radians, as GetAngleTo returns it, so the default
        /// 0.1 is about 5.7 degrees. For example, with DistanciaMaxima 5 a triangle with edges 3, 4
        /// and 5 is dropped because 5 is not below 5.
        /// </summary>
        internal static List<Face> Triangulacion(List<Point3d> Puntos, double DistanciaMaxima = 1000.0, double AnguloMinimo = 0.1)
        {
            // Crear la lista de puntos que serán importados a Triangulador aplicando Z=0
            List<Vertex> pts = new List<Vertex>();

            foreach (Point3d pt in Puntos)
            {
                pts.Add(new Vertex3D(pt.X, pt.Y, pt.Z));
            }

            // Establecer las opciones generales del triangulador
            var t = new TriangleNet.Meshing.GenericMesher(new Dwyer());
            var q = new QualityOptions()
            {
                MinimumAngle = 0.0174533
            };
            // Dwyer's divide-and-conquer algorithm gives a Delaunay triangulation in plan: which
            // points are joined depends on X and Y alone, never on height.
            var origmesh = t.Triangulate(pts);

            // Exportar la triangulación a caras de CAD
            List<Face> TriCara = new List<Face>();
            foreach (TriangleNet.Topology.Triangle tri in origmesh.Triangles)
            {
                // The cast back to Vertex3D recovers each corner's height; corners 0, 1 and 2
                // become the face's first three corners in that order.
                Vertex3D ptOrigen = (Vertex3D)tri.GetVertex(0);
                Vertex3D ptFin = (Vertex3D)tri.GetVertex(1);
                Vertex3D ptCentro = (Vertex3D)tri.GetVertex(2);

                // All four edge flags are true, so every edge of the face is visible.
                Autodesk.AutoCAD.DatabaseServices.Face cara = new Autodesk.AutoCAD.DatabaseServices.Face(new Point3d(ptOrigen.X, ptOrigen.Y, ptOrigen.Z), new Point3d(ptFin.X, ptFin.Y, ptFin.Z), new Point3d(ptCentro.X, ptCentro.Y, ptCentro.Z), true, true, true, true);

                double angulo1, angulo2, angulo3, longitud12, longitud31, longitud23;

                // Each angle lies between the two edges leaving a corner, taken in 3D, so a steep
                // triangle can pass or fail differently from its plan view.
                angulo1 = new Point3d(ptOrigen.X, ptOrigen.Y, ptOrigen.Z).GetVectorTo(new Point3d(ptFin.X, ptFin.Y, ptFin.Z)).GetAngleTo(new Point3d(ptOrigen.X, ptOrigen.Y, ptOrigen.Z).GetVectorTo(new Point3d(ptCentro.X, ptCentro.Y, ptCentro.Z)));
                angulo2 = new Point3d(ptFin.X, ptFin.Y, ptFin.Z).GetVectorTo(new Point3d(ptOrigen.X, ptOrigen.Y, ptOrigen.Z)).GetAngleTo(new Point3d(ptFin.X, ptFin.Y, ptFin.Z).GetVectorTo(new Point3d(ptCentro.X, ptCentro.Y, ptCentro.Z)));
                angulo3 = new Point3d(ptCentro.X, ptCentro.Y, ptCentro.Z).GetVectorTo(new Point3d(ptOrigen.X, ptOrigen.Y, ptOrigen.Z)).GetAngleTo(new Point3d(ptCentro.X, ptCentro.Y, ptCentro.Z).GetVectorTo(new Point3d(ptFin.X, ptFin.Y, ptFin.Z)));

                longitud12 = new Point3d(ptOrigen.X, ptOrigen.Y, ptOrigen.Z).GetVectorTo(new Point3d(ptFin.X, ptFin.Y, ptFin.Z)).Length;
                longitud31 = new Point3d(ptCentro.X, ptCentro.Y, ptCentro.Z).GetVectorTo(new Point3d(ptOrigen.X, ptOrigen.Y, ptOrigen.Z)).Length;
                longitud23 = new Point3d(ptFin.X, ptFin.Y, ptFin.Z).GetVectorTo(new Point3d(ptCentro.X, ptCentro.Y, ptCentro.Z)).Length;

                if (angulo1 >= AnguloMinimo && angulo2 >= AnguloMinimo && angulo3 >= AnguloMinimo &&
                    longitud12 < DistanciaMaxima && longitud31 < DistanciaMaxima && longitud23 < DistanciaMaxima)
                    TriCara.Add(cara);
            }
            return TriCara;
        }
        /// <summary>
        /// Builds the same plan Delaunay mesh as Triangulacion, with no angle or length filtering,
        /// and returns the bounded Voronoi diagram Triangle.NET derives from it. The heights stored
        /// in Vertex3D play no part.
        /// </summary>
        internal static BoundedVoronoi Voronoi(List<Point3d> Puntos)
        {
            // Crear la lista de puntos que serán importados a Triangulador aplicando Z=0
            List<Vertex> pts = new List<Vertex>();

            foreach (Point3d pt in Puntos)
            {
                pts.Add(new Vertex3D(pt.X, pt.Y, pt.Z));
            }
            // Generate a mesh and then make a Voronoi from it
            var t = new TriangleNet.Meshing.GenericMesher(new Dwyer());
            var mesh = t.Triangulate(pts);
            // Triangulate returns an IMesh, and BoundedVoronoi takes the concrete Mesh type, hence
            // the cast.
            return new BoundedVoronoi((TriangleNet.Mesh)mesh);
        }
        /// <summary>
        /// Returns Polyline3d objects when Detalle is true and Spline objects otherwise. Levels are
        /// spaced Separacion apart. Each face gives at most one crossing point per level per edge.
        /// Segments from all faces are gathered before being chained. An empty Superficie makes
        /// MaxMinElevaciones throw, because LINQ Max does on an empty sequence.
        /// </summary>
        internal static List<Entity> CurvasDeNivel(List<Face> Superficie, double Separacion = 0.5, bool Detalle = true)
        {
            // Item1 is the highest vertex height and Item2 the lowest, matching the Max, Min order
            // CrearListaDeElevaciones takes.
            Tuple<double, double> DatosMaxMin = MaxMinElevaciones(Superficie);
            List<double> ListaElevacionesCurvasDePresion;

            ListaElevacionesCurvasDePresion = CrearListaDeElevaciones(DatosMaxMin.Item1, DatosMaxMin.Item2, Separacion);

            Point3d p1, p2, p3;
            Point3d[] ptos1 = new Point3d[3], ptos2 = new Point3d[3];
            double[] m1 = new double[3], m2 = new double[3], x21 = new double[3], y21 = new double[3], hp = new double[3];
            int[] ab = new int[3];
            double[] nx1 = new double[3], ny1 = new double[3], nz1 = new double[3];
            double[] px1 = new double[3], py1 = new double[3], pz1 = new double[3];
            Point3d punto;
            double aa = 0.0, da = 0.0, gamma = 0.0, nuevaX = 0.0, nuevaY = 0.0;
            List<Tuple<Point3d, Point3d>> lineas = new List<Tuple<Point3d, Point3d>>();

            int r;

            Point3d[] P1 = new Point3d[3];
            Point3d[] P2 = new Point3d[3];

            List<Point3d> ptsPerfil1 = new List<Point3d>();
            List<Point3d> ptsPerfil2 = new List<Point3d>();
            List<Point3d> ptsPerfil2Interseccion = new List<Point3d>();

            List<Line> lineasIntersecccion = new List<Line>();

            List<double> dx21 = new List<double>();
            List<double> dy21 = new List<double>();
            List<double> hip = new List<double>();
            List<double> difz = new List<double>();
            List<double> d21 = new List<double>();
            List<double> dn = new List<double>();

            List<double>[] dzValidas = new List<double>[3];

            List<double>[] nx = new List<double>[3];
            List<Point3d>[] nz = new List<Point3d>[3];
            List<Point3d>[] np = new List<Point3d>[3];

            Point3d Pt1, Pt2;

            List<Point3d> pt = new List<Point3d>();
            List<Polyline3d> PolyPresion = new List<Polyline3d>();
            List<Spline> SplinePresion = new List<Spline>();

            List<Entity> Curvaspresion = new List<Entity>();

            // Each face is handled on its own; the segments found are carried across faces in
            // lineasIntersecccion.
            foreach (Face cara in Superficie)
            {
                p1 = cara.GetVertexAt(0);
                p2 = cara.GetVertexAt(1);
                p3 = cara.GetVertexAt(2);

                P1[0] = new Point3d(p1.X, p1.Y, p1.Z);
                P1[1] = new Point3d(p2.X, p2.Y, p2.Z);
                P1[2] = new Point3d(p3.X, p3.Y, p3.Z);

                // px1 and py1 hold the start of each directed edge in the same order as ptos1
                // below, so the interpolation starts from the right corner.
                px1[0] = P1[1].X;
                py1[0] = P1[1].Y;
                pz1[0] = P1[1].Z;

                px1[1] = P1[0].X;
                py1[1] = P1[0].Y;
                pz1[1] = P1[0].Z;

                px1[2] = P1[2].X;
                py1[2] = P1[2].Y;
                pz1[2] = P1[2].Z;

                // The three directed edges run from corner 1 to 0, 0 to 2 and 2 to 1, covering the
                // whole triangle. ptos1 is each edge's start and ptos2 its end.
                ptos1[0] = P1[1];
                ptos2[0] = P1[0];

                ptos1[1] = P1[0];
                ptos2[1] = P1[2];

                ptos1[2] = P1[2];
                ptos2[2] = P1[1];

                for (r = 0; r < 3; r++)
                {
                    // ab[r] is 1 for a rising edge, -1 for a falling edge and 0 for a flat edge.
                    if ((ptos1[r].Z - ptos2[r].Z) < 0)
                        ab[r] = 1;
                    else if ((ptos1[r].Z - ptos2[r].Z) > 0)
                        ab[r] = -1;
                    else
                        ab[r] = 0;
                }
                // Each edge gets the levels between its end heights, with the higher height passed
                // first; a flat edge keeps the empty list and yields no crossings.
                for (r = 0; r < 3; r++)
                {
                    List<double> curvas = new List<double>();

                    if (ab[r] > 0)
                        curvas = ListaAcotadaCurvasDePresion(ListaElevacionesCurvasDePresion, ptos2[r].Z, ptos1[r].Z);
                    else if (ab[r] < 0)
                        curvas = ListaAcotadaCurvasDePresion(ListaElevacionesCurvasDePresion, ptos1[r].Z, ptos2[r].Z);

                    dzValidas[r] = curvas.ToList();

                }

                for (r = 0; r < 3; r++)
                {
                    nz[r] = new List<Point3d>();
                    foreach (double atm in dzValidas[r])
                    {
                        // hp is the edge's plan length and m1, m2 its unit direction, so x21 and
                        // y21 come back to the plain X and Y differences of the edge.
                        hp[r] = Math.Sqrt((Math.Pow((ptos2[r].X - ptos1[r].X), 2)) + (Math.Pow((ptos2[r].Y - ptos1[r].Y), 2)));
                        m1[r] = (ptos2[r].X - ptos1[r].X) / hp[r];
                        m2[r] = (ptos2[r].Y - ptos1[r].Y) / hp[r];
                        P1[r] = ptos1[r];
                        P2[r] = ptos2[r];

                        x21[r] = m1[r] * hp[r];
                        y21[r] = m2[r] * hp[r];

                        // aa is the plan distance from the edge start to the crossing, in
                        // proportion to where the level lies between the end heights. Example: an
                        // edge from (0,0,10) to (4,0,12) with level 11 gives hp 4, aa = 1 * 4 / 2
                        // = 2, gamma 0.5 and the point (2,0,11).
                        if (ab[r] > 0)
                        {
                            aa = ((atm - ptos1[r].Z) * hp[r]) / (ptos2[r].Z - ptos1[r].Z);
                            da = Math.Sqrt(Math.Pow(aa, 2) + Math.Pow((atm - ptos1[r].Z), 2));
                        }
                        else if (ab[r] < 0)
                        {
                            // On a falling edge the numerator is negative and the denominator
                            // positive, so aa is negative; the absolute value taken below gives
                            // the same fraction measured from the start.
                            aa = ((atm - ptos1[r].Z) * hp[r]) / (ptos1[r].Z - ptos2[r].Z);
                            da = Math.Sqrt(Math.Pow(aa, 2) + Math.Pow((atm - ptos1[r].Z), 2));
                        }
                        // gamma is the fraction of the edge from its start, between 0 and 1
                        // because the level lies within the edge's height range. It scales only
                        // the plan offsets; the crossing's height is the level itself.
                        gamma = Math.Abs(aa) / hp[r];
                        nuevaX = (px1[r] + (x21[r] * gamma));
                        nuevaY = (py1[r] + (y21[r] * gamma));

                        punto = new Point3d(nuevaX, nuevaY, atm);
                        DBPoint dbPto = new DBPoint(punto);
                        pt.Add(punto);
                        nz[r].Add(punto);
                    }
                }

                // With three edges, the pairs (0,1), (0,2) and (1,2) are tested by fixing r at 0
                // and indexing r + 1 and r + 2.
                r = 0;

                foreach (Point3d punto1 in nz[r])
                {
                    // Crossings are matched by exact equality of Z, which holds because both took
                    // their height from the same level value. Each level appears once in the list,
                    // so an edge has at most one crossing per level and Find returns that one.
                    if (nz[r + 1].Exists(x => x.Z == punto1.Z))
                    {
                        {
                            p1 = punto1;
                            p2 = nz[r + 1].Find(x => x.Z == punto1.Z);

                            // When a level passes exactly through a corner, both edges meeting
                            // there give the same point. AgregarSegmento drops that zero-length
                            // pair, and the level may still pair with the opposite edge.
                            AgregarSegmento(lineasIntersecccion, p1, p2);
                        }
                    }

                    if (nz[r + 2].Exists(x => x.Z == punto1.Z))
                    {
                        {
                            p1 = punto1;
                            p2 = nz[r + 2].Find(x => x.Z == punto1.Z);

                            AgregarSegmento(lineasIntersecccion, p1, p2);
                        }
                    }
                }
                foreach (Point3d punto1 in nz[r + 1])
                {
                    if (nz[r + 2].Exists(x => x.Z == punto1.Z))
                    {
                        {
                            p1 = punto1;
                            p2 = nz[r + 2].Find(x => x.Z == punto1.Z);

                            AgregarSegmento(lineasIntersecccion, p1, p2);
                        }
                    }
                }

            }

            List<Polyline3d> PLCurvePresion;
            List<Spline> Splines;

            // Segments from every face go into the chaining together, so a contour can continue
            // across faces where segment ends meet.
            if (Detalle)
            {
                PLCurvePresion = CrearPoli3D(lineasIntersecccion);

                foreach (Polyline3d Poli in PLCurvePresion)
                {
                    // When one of the collected segments runs directly between the chain's start
                    // and end points, the chain is taken as a loop and the polyline is marked
                    // closed.
                    Line linea = new Line(Poli.StartPoint, Poli.EndPoint);
                    if (lineasIntersecccion.Exists(x => (x.StartPoint == linea.StartPoint && x.EndPoint == linea.EndPoint) || (x.StartPoint == linea.EndPoint && x.EndPoint == linea.StartPoint)))
                    {
                        Poli.Closed = true;
                    }
                    PolyPresion.Add(Poli);

                    Curvaspresion.Add(Poli);
                }
            }
            else
            {
                Splines = CrearSpline3DPresiones(lineasIntersecccion);

                foreach (Spline Spline in Splines)
                {
                    Line linea = new Line(Spline.StartPoint, Spline.EndPoint);
                    if (lineasIntersecccion.Exists(x => (x.StartPoint == linea.StartPoint && x.EndPoint == linea.EndPoint) || (x.StartPoint == linea.EndPoint && x.EndPoint == linea.StartPoint)))
                    {
                        // For the same loop test, the start point is inserted again at index
                        // NumFitPoints + 1 so the spline returns to where it began. Splines with
                        // three or fewer fit points are left as they are.
                        int NFitPoints = Spline.NumFitPoints + 1;
                        if (Spline.NumFitPoints > 3)
                        {
                            Spline.InsertFitPointAt(NFitPoints, Spline.StartPoint);
                        }
                    }
                    SplinePresion.Add(Spline);

                    Curvaspresion.Add(Spline);
                }
            }

            return Curvaspresion;
        }
        /// <summary>
        /// Adds the segment p1 to p2 unless it has zero length or the list already holds it in
        /// either direction; both checks use IsEqualTo with its default tolerance. The duplicate
        /// scan makes each call linear in the number of segments so far.
        /// </summary>
        private static void AgregarSegmento(List<Line> lineas, Point3d p1, Point3d p2)
        {
            if (p1.IsEqualTo(p2))
                return;
            // A segment along an edge at the level comes from both faces that share the edge.
            if (lineas.Exists(x => (x.StartPoint.IsEqualTo(p1) && x.EndPoint.IsEqualTo(p2)) || (x.StartPoint.IsEqualTo(p2) && x.EndPoint.IsEqualTo(p1))))
                return;
            lineas.Add(new Line(p1, p2));
        }
        /// <summary>
        /// Gathers the heights of the first three vertices of every face and returns them as (Max,
        /// Min).
        /// </summary>
        private static Tuple<double, double> MaxMinElevaciones(List<Face> Superficie)
        {
            // Busca los valores de máxima y mínima en todas las caras
            List<double> zMaxMin = new List<double>();

            foreach (Face cara in Superficie)
            {
                zMaxMin.AddRange(new double[] { cara.GetVertexAt(0).Z, cara.GetVertexAt(1).Z, cara.GetVertexAt(2).Z });
            }

            // Encontrar el valor máximo
            double Max = zMaxMin.Max();
            // Encontrar el valor mínimo
            double Min = zMaxMin.Min();
            // Poner en tupla el valor máximo y mínimo
            return new Tuple<double, double>(Max, Min);
        }
        /// <summary>
        /// Separacion must be positive; otherwise sumador never passes Max and the loop does not
        /// end.
        /// </summary>
        private static List<double> CrearListaDeElevaciones(double Max, double Min, double Separacion)
        {
            // Hacer una lista de presiones desde el mínimo hasta el máximo
            List<double> curvasDePresion = new List<double>();

            double sumador;
            // Counting starts at the whole number at or below the lowest height plus one step, so with Min
            // 3.7 and step 0.5 the first levels are 3.5 (skipped as below Min), then 4.0, 4.5; a
            // level exactly at the whole minimum is never produced.
            sumador = Math.Floor(Min) + Separacion;

            while (sumador <= Max)
            {
                // The loop condition already keeps sumador at or below Max, so only the
                // lower-bound test here can reject a level.
                if (sumador >= Min && sumador <= Max)
                {
                    curvasDePresion.Add(sumador);
                }
                sumador += Separacion;
            }
            return curvasDePresion;
        }
        /// <summary>
        /// The upper bound comes first. Both bounds are inclusive, so a level equal to a corner
        /// height is returned for every edge that ends at that corner.
        /// </summary>
        private static List<double> ListaAcotadaCurvasDePresion(List<double> ListaDeCurvas, double Max, double Min)
        {
            List<double> dz = new List<double>();

            // Tomar las presiones que estén dentro del rango mínimo y máximo del triángulo
            dz.AddRange(ListaDeCurvas.Where((n, i) => n >= Min && n <= Max));
            
            return dz;
        }
        /// <summary>
        /// Chains the segments in plan and fits a 3D spline through each chain's vertices. Segments
        /// are flattened onto the XY plane for joining, so heights are put back afterwards by
        /// looking each vertex up among the original segment ends.
        /// </summary>
        private static List<Spline> CrearSpline3DPresiones(List<Line> Lineas)
        {
            List<Polyline> ListaPolilineasPresion;
            ListaPolilineasPresion = new List<Polyline>();

            List<Polyline3d> ListaPolilineas3DPresion = new List<Polyline3d>();
            List<Spline> ListaSplines = new List<Spline>();

            List<NurbCurve3d> ListaCurvas3DPresion = new List<NurbCurve3d>();

            Point3dCollection PntsColl = new Point3dCollection();

            List<Point3d> ListaPuntos = new List<Point3d>();

            Vector3d TangenteStart = new Vector3d(0.0, 0.0, 0.0);
            Vector3d TangenteEnd = new Vector3d(0.0, 0.0, 0.0);

            GE.PolylineSegmentCollection plsc = new GE.PolylineSegmentCollection();
            Plane plane = new Plane(Point3d.Origin, Vector3d.ZAxis);

            // Only entities whose runtime type name is Line or Polyline are taken; any other is
            // skipped.
            foreach (var entity in Lineas)
            {
                var ent = entity as Entity;
                switch (ent.GetType().Name)
                {
                    case nameof(Autodesk.AutoCAD.DatabaseServices.Line):
                        var line = ent as Autodesk.AutoCAD.DatabaseServices.Line;
                        // Convert2d on the XY plane through the origin keeps X and Y and drops Z.
                        plsc.Add(new GeometryExtensions.PolylineSegment(new LineSegment2d(line.StartPoint.Convert2d(plane), line.EndPoint.Convert2d(plane))));
                        break;
                    case nameof(Polyline):
                        var pline = ent as Polyline;
                        plsc.AddRange(new GeometryExtensions.PolylineSegmentCollection(pline));
                        break;
                    default:
                        continue;
                }
            }
            // Each group returned by Join becomes a 2D Polyline, one per chain.
            foreach (var entConjunta in plsc.Join())
            {
                var pline = entConjunta.ToPolyline();
                ListaPolilineasPresion.Add(pline);
            }

            foreach (var entity in Lineas)
            {
                ListaPuntos.Add(entity.StartPoint);
                ListaPuntos.Add(entity.EndPoint);
            }

            PntsColl = new Point3dCollection();
            foreach (var pline in ListaPolilineasPresion)
            {
                int numEnt = pline.NumberOfVertices;
                for (int j = 0; j < numEnt; j++)
                {
                    Point3d Punto = pline.GetPoint3dAt(j);
                    // The height comes from the first segment end with exactly the same X and Y.
                    // Any match will do, because every point on one contour shares the same level.
                    // If nothing matches, Find returns the default point and the height becomes 0.
                    double ZZ = ListaPuntos.Find(p => p.X == Punto.X && p.Y == Punto.Y).Z;
                    PntsColl.Add(new Point3d(Punto.X, Punto.Y, ZZ));
                }
                // A degree-2 spline is fitted through the points with chord-length
                // parameterization and zero fit tolerance, so it passes through each vertex.
                Spline Spline = new Spline(PntsColl, TangenteStart, TangenteEnd, KnotParameterizationEnum.Chord, 2, 0.0);
                ListaSplines.Add(Spline);

                // The same collection is reused for the next chain, so it is emptied after each
                // spline is built.
                PntsColl.Clear();
            }
            return ListaSplines;
        }
        /// <summary>
        /// Uses the same joining and height restoring as CrearSpline3DPresiones, but each chain
        /// becomes a simple Polyline3d.
        /// </summary>
        internal static List<Polyline3d> CrearPoli3D(List<Line> Lineas)
        {
            List<Polyline> ListaPolilineasPresion;
            ListaPolilineasPresion = new List<Polyline>();

            List<Polyline3d> ListaPolilineas3DPresion = new List<Polyline3d>();
            List<Spline> ListaSplines = new List<Spline>();

            List<NurbCurve3d> ListaCurvas3DPresion = new List<NurbCurve3d>();

            Point3dCollection PntsColl = new Point3dCollection();

            List<Point3d> ListaPuntos = new List<Point3d>();

            Vector3d TangenteStart = new Vector3d(0.1, 0.1, 0.0);
            Vector3d TangenteEnd = new Vector3d(0.1, 0.1, 0.0);

            GE.PolylineSegmentCollection plsc = new GE.PolylineSegmentCollection();
            Plane plane = new Plane(Point3d.Origin, Vector3d.ZAxis);

            foreach (var entity in Lineas)
            {
                var ent = entity as Entity;
                switch (ent.GetType().Name)
                {
                    case nameof(Line):
                        var line = ent as Line;
                        plsc.Add(new GeometryExtensions.PolylineSegment(new LineSegment2d(line.StartPoint.Convert2d(plane), line.EndPoint.Convert2d(plane))));
                        break;
                    case nameof(Polyline):
                        var pline = ent as Polyline;
                        plsc.AddRange(new GeometryExtensions.PolylineSegmentCollection(pline));
                        break;
                    default:
                        continue;
                }
            }
            foreach (var entConjunta in plsc.Join())
            {
                var pline = entConjunta.ToPolyline();
                ListaPolilineasPresion.Add(pline);
            }

            foreach (var entity in Lineas)
            {
                ListaPuntos.Add(entity.StartPoint);
                ListaPuntos.Add(entity.EndPoint);
            }

            PntsColl = new Point3dCollection();
            foreach (var pline in ListaPolilineasPresion)
            {
                int numEnt = pline.NumberOfVertices;
                for (int j = 0; j < numEnt; j++)
                {
                    Point3d Punto = pline.GetPoint3dAt(j);
                    double ZZ = ListaPuntos.Find(p => p.X == Punto.X && p.Y == Punto.Y).Z;
                    PntsColl.Add(new Point3d(Punto.X, Punto.Y, ZZ));
                }
                // The false argument builds the polyline open; CurvasDeNivel closes it when it
                // finds a loop.
                Polyline3d Poly3D = new Polyline3d(Poly3dType.SimplePoly, PntsColl, false);
                ListaPolilineas3DPresion.Add(Poly3D);

                PntsColl.Clear();
            }
            return ListaPolilineas3DPresion;
        }
    }
}
