/*
 * Computes a longitudinal ground profile along a polyline over a triangulated surface, turns it
 * into drawing elements, and stores or removes those elements through the shared data service.
 * InterseccionesPerfil converts the polyline and triangle faces into (distance along polyline,
 * elevation) pairs sorted by distance. CrearElementosPerfil draws grid lines, station and
 * elevation labels, a frame and profile polylines from those pairs, measured from a chosen origin.
 * ArmarPerfil chains both steps and records the source ids and origin, so ActualizarPerfil can
 * rebuild the profile in the same place later. The create, update and delete methods pair a
 * DibujosPerfil helper with repository calls, and each of them ends with SD.GuardarDB().
 */
using Autodesk.AutoCAD.Runtime;
using Dreambuild.AutoCAD;
using RalmeRio;
using MileLio.AutoCAD;
using MileLio.Topografia;
using MileLio.Topografia.Extra;
using MileLio.Topografia.Formularios;
using MileLio.Topografia.Geometrias;
using TorraRix.Dibujos;
using LiteDB;
using NetTopologySuite.Geometries;
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using static Autodesk.AutoCAD.ApplicationServices.Core.Application;
using Autodesk.AutoCAD.Colors;
using Autodesk.AutoCAD.Geometry;
using Autodesk.AutoCAD.DatabaseServices;
using ObjectId = LiteDB.ObjectId;

#nullable disable
namespace TorraRix
{
    public class FuncionesPerfiles
    {
        /// <summary>
        /// Data service taken from AccesoDB.Instancia in the constructor; every repository read and
        /// write in this class goes through it.
        /// </summary>
        private ServicioDatosT SD;
        /// <summary>
        /// Drawing scale ratios used by EscalaX (ValorX / RealX) and EscalaY (ValorY / RealY); with
        /// all four at 1, both scalings return their input unchanged.
        /// </summary>
        private double ValorX = 1;
        private double RealX = 1;
        private double ValorY = 1;
        private double RealY = 1;

        public FuncionesPerfiles()
        {
            SD = AccesoDB.Instancia;
           }
        public List<string> ObtenerPerfiles()
        {
            return SD.RepositorioPerfilLongitudinal.ObtenerPerfilesLogitudinalesNombres();
        }
        public PerfilLongitudinal ObtenerPerfilLongitudinal(Autodesk.AutoCAD.DatabaseServices.ObjectId id)
        {
            // Profiles are keyed by the AutoCAD entity handle written as a decimal string of its
            // numeric value.
            return SD.RepositorioPerfilLongitudinal.ObtenerPerfilLongitudinal(id.Handle.Value.ToString());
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
        /// Runs the whole pipeline: the polyline is sampled against the faces, the start station is
        /// added, and the drawing is laid out at Origen; the returned Perfil also keeps the
        /// triangulation and polyline ids and the origin, which ActualizarPerfil reads back.
        /// </summary>
        internal Perfil ArmarPerfil(Eje Eje, Triangulacion Triangulacion, FormularioPerfil Formulario, Autodesk.AutoCAD.Geometry.Point3d Origen)
        {
            Autodesk.AutoCAD.DatabaseServices.Polyline EjePolylinea = Conversion.PolilineaToPolyline(Eje.FormularioEje.EjePrincipal);
            List<Face> Faces = Conversion.TriangulosToFaces(Triangulacion.FormularioTriangulacion.Triangulos);
            List<Tuple<double, double>> Intersecciones = InterseccionesPerfil(Faces, EjePolylinea);
            // Start station in metres from a (km, m) pair, e.g. (2, 350) gives 2350; it only
            // shifts the station labels, not the geometry.
            double DistanciaInicial = CrearDistanciaInicial(Eje.FormularioEje.DistanciaInicial.Item1, Eje.FormularioEje.DistanciaInicial.Item2);
            Perfil Perfil = CrearElementosPerfil(Intersecciones, DistanciaInicial, Formulario, Origen);
            Perfil.IdPadre = Formulario.Id;
            Perfil.IdTriangulacion = Triangulacion.Id;
            Perfil.IdEje = Eje.Id;
            Perfil.Origen = Tuple.Create(Origen.X, Origen.Y, Origen.Z);
            return Perfil;
        }
        /// <summary>
        /// Expects points sorted by ascending distance, as InterseccionesPerfil returns them, and
        /// treats elevation 0 as "no ground here". Grid, labels, frame and profile lines all get
        /// this new Id as parent, and the returned Perfil carries the same Id.
        /// </summary>
        internal Perfil CrearElementosPerfil(List<Tuple<double,double>> PerfilIntersecciones, double DistanciaInicial, FormularioPerfil Formulario, Point3d Origen)
        {
            ObjectId Id = ObjectId.NewObjectId();
            FontConverter FontConverter = new FontConverter();
            List<Linea> LineasRetícula = new List<Linea>();
            List<Texto> LineasNumerosRetícula = new List<Texto>();
            Poligono Marco;
            // Font size of style index 2; a quarter of it extends grid lines past the frame edge
            // so their labels have room.
            double TamañoFuente = (FontConverter.ConvertFromString(Formulario.Estilos[2].Fuente) as System.Drawing.Font).Size;
            try
            {
                // Zero elevations are left out so Menor is the lowest real ground level; when
                // every point is zero, the full list is used instead.
                List<Tuple<double, double>> PerfilInterseccionesConNozeros = new List<Tuple<double, double>>();
                foreach (var Punto in PerfilIntersecciones)
                {
                    if (Punto.Item2 != 0) { PerfilInterseccionesConNozeros.Add(Punto); }
                }
                if (PerfilInterseccionesConNozeros.Count == 0) { PerfilInterseccionesConNozeros = PerfilIntersecciones.ToList(); }
                double Mayor = PerfilIntersecciones.Max(x => x.Item2);
                double Menor = PerfilInterseccionesConNozeros.Min(x => x.Item2);
                // Vertical span rounded up to whole units and scaled, e.g. Mayor 105.4 and Menor
                // 98.2 give ceil(7.2) = 8.
                double Diferencia = EscalaY(Math.Ceiling(Math.Abs(Mayor - Menor)));
                // Horizontal span comes from the last point, which is the farthest only because
                // the list is sorted by distance.
                double Distancia = EscalaX(Math.Ceiling(PerfilIntersecciones.ToList().Last().Item1));

                // Unscaled spans, used to count grid lines in graduation units.
                double Diferencia2 = Math.Ceiling(Math.Abs(Mayor - Menor));
                double Distancia2 = Math.Ceiling(PerfilIntersecciones.ToList().Last().Item1);

                //-----Líneas Retícula-------
                double LineaM = 0;
                // First vertical grid line sits one horizontal graduation right of the origin and
                // runs from just below the frame to its top edge (span plus two vertical
                // graduations).
                CoordinateZ Punto0 = new CoordinateZ(Origen.X + EscalaX(Formulario.GraduacionHorizontal), Origen.Y - TamañoFuente * 0.25, 0);
                CoordinateZ Punto1 = new CoordinateZ(Origen.X + EscalaX(Formulario.GraduacionHorizontal), Origen.Y + Diferencia + EscalaY(Formulario.GraduacionVertical)*2, 0);
                LineString Linea = new LineString(new Coordinate[] { Punto0, Punto1 });


                LineasRetícula.Add(new Linea()
                {
                    Id = ObjectId.NewObjectId(),
                    IdPadre = Id,
                    Geometria = GALDANEXCommon.Proyeccion.ProyeccionLineString(Linea, GALDANEXCommon.Proyeccion.ProyeccionAlbers(), GALDANEXCommon.Proyeccion.WebMercator()),
                    Proyectar = false,
                    PuntoInicial = Tuple.Create(Linea.StartPoint.X, Linea.StartPoint.Y, Linea.StartPoint.Z),
                    PuntoFinal = Tuple.Create(Linea.EndPoint.X, Linea.EndPoint.Y, Linea.EndPoint.Z),
                    FechaCreacion = DateTime.Now
                });

                // Each label is rotated to its grid line's angle in the XY plane, so station
                // labels stand upright along the vertical lines.
                double AnguloTexto = new Line(new Point3d(Linea.StartPoint.X, Linea.StartPoint.Y, Linea.StartPoint.Z), new Point3d(Linea.EndPoint.X, Linea.EndPoint.Y, Linea.EndPoint.Z)).Angle;
                // The first vertical line is labelled with the start station itself, formatted as
                // km+metres.
                LineasNumerosRetícula.Add(new Texto()
                {
                    Id = ObjectId.NewObjectId(),
                    IdPadre = Id,
                    Contenido = FormatoN(LineaM + DistanciaInicial),
                    Anclaje = (int)Autodesk.AutoCAD.DatabaseServices.AttachmentPoint.MiddleRight,
                    Angulo = AnguloTexto,
                    Posicion = Tuple.Create(Linea.StartPoint.X, Linea.StartPoint.Y, Linea.StartPoint.Z),
                    FechaCreacion = DateTime.Now
                });
                // Number of vertical lines, rounded by Convert.ToInt32, which rounds halves to
                // even: span 250 with graduation 20 gives 13.5, so 14 lines, stations 0 to 260;
                // span 240 gives exactly 13 lines, stations 0 to 240.
                int Cantidad = Convert.ToInt32((Distancia2 + Formulario.GraduacionHorizontal) / Formulario.GraduacionHorizontal);

                for (int i = 0; i < Cantidad - 1; i++)
                {

                    // Each vertical line is the previous one shifted right by one scaled
                    // graduation, so the spacing does not depend on the data.
                    Linea = new LineString(new Coordinate[] { new CoordinateZ(Linea.StartPoint.X + EscalaX(Formulario.GraduacionHorizontal), Linea.StartPoint.Y, 0), new CoordinateZ(Linea.EndPoint.X + EscalaX(Formulario.GraduacionHorizontal), Linea.EndPoint.Y, 0) });
                    LineasRetícula.Add(new Linea()
                    {
                        Id = ObjectId.NewObjectId(),
                        IdPadre = Id,
                        Geometria = GALDANEXCommon.Proyeccion.ProyeccionLineString(Linea, GALDANEXCommon.Proyeccion.ProyeccionAlbers(), GALDANEXCommon.Proyeccion.WebMercator()),
                        Proyectar = false,
                        PuntoInicial = Tuple.Create(Linea.StartPoint.X, Linea.StartPoint.Y, Linea.StartPoint.Z),
                        PuntoFinal = Tuple.Create(Linea.EndPoint.X, Linea.EndPoint.Y, Linea.EndPoint.Z),
                        FechaCreacion = DateTime.Now
                    });
                    AnguloTexto = new Line(new Point3d(Linea.StartPoint.X, Linea.StartPoint.Y, Linea.StartPoint.Z), new Point3d(Linea.EndPoint.X, Linea.EndPoint.Y, Linea.EndPoint.Z)).Angle;
                    // LineaM counts unscaled metres from the first line; the start station is
                    // added only when the label text is made.
                    LineaM = LineaM + Formulario.GraduacionHorizontal;
                    LineasNumerosRetícula.Add(new Texto()
                    {
                        Id = ObjectId.NewObjectId(),
                        IdPadre = Id,
                        Anclaje = (int)Autodesk.AutoCAD.DatabaseServices.AttachmentPoint.MiddleRight,
                        Angulo = AnguloTexto,
                        Contenido = FormatoN(LineaM + DistanciaInicial),
                        Posicion = Tuple.Create(Linea.StartPoint.X, Linea.StartPoint.Y, Linea.StartPoint.Z),
                        FechaCreacion = DateTime.Now
                    });
                }

                // From here LineaM holds the elevation of each horizontal line, starting at the
                // lowest nonzero ground level.
                LineaM = Menor;

                // First horizontal line is one vertical graduation above the origin, which is the
                // level Menor; it runs from just left of the frame to its right edge.
                Punto0 = new CoordinateZ(Origen.X - TamañoFuente * 0.25, Origen.Y + EscalaY(Formulario.GraduacionVertical), 0);
                Punto1 = new CoordinateZ(Origen.X + Distancia + EscalaX(Formulario.GraduacionHorizontal)*2, Origen.Y + EscalaY(Formulario.GraduacionVertical), 0);

                Linea = new LineString(new Coordinate[] { Punto0, Punto1 });
                LineasRetícula.Add(new Linea() {
                    Id = ObjectId.NewObjectId(),
                    IdPadre = Id,
                    Geometria = GALDANEXCommon.Proyeccion.ProyeccionLineString(Linea, GALDANEXCommon.Proyeccion.ProyeccionAlbers(), GALDANEXCommon.Proyeccion.WebMercator()),
                    Proyectar = false,
                    PuntoInicial = Tuple.Create(Linea.StartPoint.X, Linea.StartPoint.Y, Linea.StartPoint.Z),
                    PuntoFinal = Tuple.Create(Linea.EndPoint.X, Linea.EndPoint.Y, Linea.EndPoint.Z),
                    FechaCreacion = DateTime.Now
                });

                AnguloTexto = new Line(new Point3d(Linea.StartPoint.X, Linea.StartPoint.Y, Linea.StartPoint.Z), new Point3d(Linea.EndPoint.X, Linea.EndPoint.Y, Linea.EndPoint.Z)).Angle;
                // Elevation labels use fixed-point "F" text rather than the station format.
                LineasNumerosRetícula.Add(new Texto()
                {
                    Id = ObjectId.NewObjectId(),
                    IdPadre = Id,
                    Contenido = LineaM.ToString("F"),
                    Anclaje = (int)Autodesk.AutoCAD.DatabaseServices.AttachmentPoint.MiddleRight,
                    Angulo = AnguloTexto,
                    Posicion = Tuple.Create(Linea.StartPoint.X, Linea.StartPoint.Y, Linea.StartPoint.Z),
                    FechaCreacion = DateTime.Now
                });

                // Number of horizontal lines is worked out like the vertical count, from the
                // unscaled elevation span and the vertical graduation.
                int Cantidad2 = Convert.ToInt32((Diferencia2 + Formulario.GraduacionVertical) / Formulario.GraduacionVertical);

                for (int i = 0; i < Cantidad2 - 1; i++)
                {
                    Linea = new LineString(new Coordinate[] { new CoordinateZ(Linea.StartPoint.X, Linea.StartPoint.Y + EscalaY(Formulario.GraduacionVertical), 0), new CoordinateZ(Linea.EndPoint.X, Linea.EndPoint.Y + EscalaY(Formulario.GraduacionVertical), 0) });
                    LineasRetícula.Add(new Linea()
                    {
                        Id = ObjectId.NewObjectId(),
                        IdPadre = Id,
                        Geometria = GALDANEXCommon.Proyeccion.ProyeccionLineString(Linea, GALDANEXCommon.Proyeccion.ProyeccionAlbers(), GALDANEXCommon.Proyeccion.WebMercator()),
                        Proyectar = false,
                        PuntoInicial = Tuple.Create(Linea.StartPoint.X, Linea.StartPoint.Y, Linea.StartPoint.Z),
                        PuntoFinal = Tuple.Create(Linea.EndPoint.X, Linea.EndPoint.Y, Linea.EndPoint.Z),
                        FechaCreacion = DateTime.Now
                    });
                    AnguloTexto = new Line(new Point3d(Linea.StartPoint.X, Linea.StartPoint.Y, Linea.StartPoint.Z), new Point3d(Linea.EndPoint.X, Linea.EndPoint.Y, Linea.EndPoint.Z)).Angle;

                    // Labels go up in steps of the graduation from Menor, so they read e.g. 98.20,
                    // 99.20 rather than round values.
                    LineaM = LineaM + Formulario.GraduacionVertical;
                    LineasNumerosRetícula.Add(new Texto()
                    {
                        Id = ObjectId.NewObjectId(),
                        IdPadre = Id,
                        Contenido = LineaM.ToString("F"),
                        Anclaje = (int)Autodesk.AutoCAD.DatabaseServices.AttachmentPoint.MiddleRight,
                        Angulo = AnguloTexto,
                        Posicion = Tuple.Create(Linea.StartPoint.X, Linea.StartPoint.Y, Linea.StartPoint.Z),
                        FechaCreacion = DateTime.Now
                    });
                }

                //-------MARCO-------
                Line MarcoLine1 = new Line(new Point3d(Origen.X, Origen.Y, 0), new Point3d(Origen.X + Distancia + EscalaX(Formulario.GraduacionHorizontal) * 2, Origen.Y, 0));
                // The top edge is the bottom edge raised by the scaled span plus two vertical
                // graduations, leaving one graduation of margin above and below the data.
                Line MarcoLine2 = new Line(new Point3d(MarcoLine1.StartPoint.X, MarcoLine1.StartPoint.Y + Diferencia + EscalaY(Formulario.GraduacionVertical) * 2, 0), new Point3d(MarcoLine1.EndPoint.X, MarcoLine1.EndPoint.Y + Diferencia + EscalaY(Formulario.GraduacionVertical) * 2, 0));

                // The ring repeats the first corner at the end, which a closed NetTopologySuite
                // LinearRing requires.
                Polygon polygonoMarco = new Polygon(new LinearRing(new CoordinateZ[] { new CoordinateZ(MarcoLine1.StartPoint.X, MarcoLine1.StartPoint.Y, MarcoLine1.StartPoint.Z), new CoordinateZ(MarcoLine1.EndPoint.X, MarcoLine1.EndPoint.Y, MarcoLine1.EndPoint.Z), new CoordinateZ(MarcoLine2.EndPoint.X, MarcoLine2.EndPoint.Y, MarcoLine2.EndPoint.Z), new CoordinateZ(MarcoLine2.StartPoint.X, MarcoLine2.StartPoint.Y, MarcoLine2.StartPoint.Z), new CoordinateZ(MarcoLine1.StartPoint.X, MarcoLine1.StartPoint.Y, MarcoLine1.StartPoint.Z) }));


                // Geometria holds the frame reprojected from Albers to Web Mercator, while
                // Vertices keeps the unprojected drawing coordinates.
                Marco = new Poligono() { Id = ObjectId.NewObjectId(), IdPadre = Id, Geometria = GALDANEXCommon.Proyeccion.ProyeccionPolygon(polygonoMarco, GALDANEXCommon.Proyeccion.ProyeccionAlbers(), GALDANEXCommon.Proyeccion.WebMercator()), Vertices = polygonoMarco.ExteriorRing.Coordinates.Select(x => Tuple.Create(x.X,x.Y,x.Z)).ToArray(), Proyectar = false, FechaCreacion = DateTime.Now };

                //-----Linea de Perfil-------
                List<Polyline> polilineas = new List<Polyline>();
                Polyline polilinea = new Polyline();
                double dist = 0;
                // Shared corner of the first vertical and first horizontal grid lines; a point (d,
                // z) is drawn at inicio + (d, z − Menor), both scaled.
                Point3d inicio = new Point3d(Origen.X + EscalaX(Formulario.GraduacionHorizontal), Origen.Y + EscalaY(Formulario.GraduacionVertical), 0);


                // PerfilIntersecciones2 is the list read in the current pass and
                // PerfilIntersecciones3 what is left; both start as copies, so the input list is
                // not changed.
                var PerfilIntersecciones2 = new List<Tuple<double, double>>();
                PerfilIntersecciones2 = PerfilIntersecciones.ToList();
                var PerfilIntersecciones3 = new List<Tuple<double, double>>();
                PerfilIntersecciones3 = PerfilIntersecciones.ToList();

                // Each pass takes points up to the first zero elevation, so zeros split the
                // profile into separate polylines. Example: elevations 100, 101, 0, 0, 102 give
                // the polyline (100, 101); the next pass drops the second 0 and draws nothing; the
                // last gives (102).
                do
                {
                    polilinea = new Polyline();

                    for (int i = 0; i < PerfilIntersecciones2.Count; i++)
                    {
                        if (PerfilIntersecciones2.ElementAt(i).Item2 != 0)
                        {
                            var dist2 = PerfilIntersecciones2.ElementAt(i).Item2 - Menor;

                            dist = PerfilIntersecciones2.ElementAt(i).Item1;
                            // The vertex index i is always the current vertex count, because the
                            // pass stops at the first zero before any index is skipped.
                            polilinea.AddVertexAt(i, new Point2d(inicio.X + EscalaX(dist), inicio.Y + EscalaY(dist2)), 0, 0, 0);
                            // Tuple equality compares values, so Remove takes out the first
                            // matching entry; repeated identical points are used up one pass item
                            // at a time.
                            PerfilIntersecciones3.Remove(PerfilIntersecciones2.ElementAt(i));
                        }
                        else if (PerfilIntersecciones2.ElementAt(i).Item2 == 0)
                        {
                            PerfilIntersecciones3.Remove(PerfilIntersecciones2.ElementAt(i));
                            break;
                        }

                    }
                    // Passes that start with a zero give an empty polyline, which is dropped.
                    if (polilinea.NumberOfVertices > 0 )
                    {
                        polilineas.Add(polilinea);
                    }

                    PerfilIntersecciones2 = PerfilIntersecciones3.ToList();
                } while (PerfilIntersecciones2.Count > 0);

                // Profile polylines are converted to stored form with the same parent Id as the
                // grid and frame.
                Perfil p = new Perfil() { Id = Id, Perfiles = Conversion.PolylinesToPolilineas(polilineas, Id), Graduacion = LineasNumerosRetícula, Lineas = LineasRetícula, Marco = Marco, FechaCreacion = DateTime.Now, Nombre = Formulario.Nombre };
                return p;
            }
            catch (Autodesk.AutoCAD.Runtime.Exception ex)
            {
                // Only AutoCAD runtime exceptions are caught: the stack trace goes to the command
                // line and the method returns null. Other exception types propagate to the caller.
                Interaction.WriteLine("Error: " + ex.StackTrace);
                return null;
            }
        }
        /// <summary>
        /// Gathers elevation points from three sources: polyline vertices inside a triangle in plan
        /// (elevation taken from that triangle's plane), vertices inside no triangle (their own Z),
        /// and the points where the polyline crosses the faces. Each point becomes (distance along
        /// the polyline, Z), rounded to 3 decimals and sorted by distance.
        /// </summary>
        public List<Tuple<double, double>> InterseccionesPerfil(List<Face> Triangulos, Polyline Polyline)
        {
            Point3dCollection Collection = new Point3dCollection();
            List<Point3d> PuntosPolilinea = new List<Point3d>();
            List<Point3d> PuntosÀpex = new List<Point3d>();
            List<Tuple<double, double>> Interseccion = new List<Tuple<double, double>>();
            double ElevacionTriangulo = 0;
            Autodesk.AutoCAD.Geometry.Plane plane = new Plane();
            // The current UCS axes set the plane orientation for every IntersectWith call; each
            // plane passes through the face's first vertex.
            var Matriz = DocumentManager.MdiActiveDocument.Editor.CurrentUserCoordinateSystem;
            var Info = Matriz.CoordinateSystem3d;

            foreach (Point3d point3d in Algorithms.GetPolyPoints(Polyline))
            {
                PuntosPolilinea.Add(point3d);
            }
            foreach (var f in Triangulos)
            {
                plane = new Plane(f.GetVertexAt(0), Info.Xaxis, Info.Yaxis);
                // Crossing points from all faces pile up in one shared collection, which is merged
                // after the loop.
                f.IntersectWith(Polyline, Intersect.OnBothOperands, plane, Collection, IntPtr.Zero, IntPtr.Zero);
                foreach (var p in PuntosPolilinea)
                {
                    // A vertex on an edge shared by two triangles passes the test for both and is
                    // added twice; the Distinct below removes exact repeats.
                    if (ComprobacionTriangulacion(p, f.GetVertexAt(0), f.GetVertexAt(1), f.GetVertexAt(2)))
                    {
                        ElevacionTriangulo = Convert.ToDouble(CalcularElevacion(p, f.GetVertexAt(0), f.GetVertexAt(1), f.GetVertexAt(2)));
                        PuntosÀpex.Add(new Point3d(p.X, p.Y, Math.Round(ElevacionTriangulo, 3)));
                    }
                }
            }
            foreach (Point3d Punto in PuntosPolilinea)
            {
                // Plan position must match exactly for a vertex to count as already covered by a
                // triangle.
                if (!PuntosÀpex.Exists(x => x.X == Punto.X && x.Y == Punto.Y)) { PuntosÀpex.Add(Punto); }
            }

            PuntosÀpex.AddRange(Collection.Cast<Point3d>().Distinct().ToList());
            // Distinct removes points that appear more than once, e.g. a crossing that lands on a
            // polyline vertex already added.
            PuntosÀpex = PuntosÀpex.Distinct().ToList();

            foreach (Point3d Punto in PuntosÀpex)
            {
                double dist = 0;
                // The point is moved to the polyline's elevation before the lookup; a point not
                // found on the curve is given distance 0.
                Point3d EnEje = new Point3d(Punto.X, Punto.Y, Polyline.Elevation);
                if (IsPointOnCurveGDAP(Polyline, EnEje))
                {
                    dist = Polyline.GetDistAtPoint(EnEje);
                }
                Interseccion.Add(new Tuple<double, double>(Math.Round(dist, 3), Math.Round(Punto.Z, 3)));
            }
            // When nothing was collected, two zero-elevation points at the start and at the full
            // length are returned, which the drawing step treats as having no ground.
            if (!(Interseccion.Count > 0))
            {
                Interseccion.Add(new Tuple<double, double>(0, 0));
                Interseccion.Add(new Tuple<double, double>(Polyline.Length, 0));
            }
            // Sorting by distance is the order CrearElementosPerfil relies on for its last point
            // and for splitting at zeros.
            var Serie = Interseccion.OrderBy(x => x.Item1).ToList();
            List<Tuple<double, double>> Izquierda = Serie;
            return Izquierda;
        }

        /// <summary>
        /// Plan-view point-in-triangle test using barycentric weights scaled by twice the signed
        /// area (dot1). dot2 and dot3 are the scaled weights of point0 and point1. The sign
        /// branches handle either vertex order, and points on an edge count as inside; Z is
        /// ignored.
        /// </summary>
        public static bool ComprobacionTriangulacion(Point3d point, Point3d point0, Point3d point1, Point3d point2)
        {
            double dot1, dot2, dot3;
            double[] abc = new double[] { (double)point.X - (double)point2.X, (double)point.Y - (double)point2.Y };
            double[] cab = new double[] { (double)point2.X - (double)point1.X, (double)point1.Y - (double)point2.Y };

            dot1 = cab[1] * ((double)point0.X - (double)point2.X) + cab[0] * ((double)point0.Y - (double)point2.Y);
            dot2 = cab[1] * abc[0] + cab[0] * abc[1];
            dot3 = ((double)point2.Y - (double)point0.Y) * abc[0] + ((double)point0.X - (double)point2.X) * abc[1];

            if (dot1 < 0)
            {
                return (dot2 <= 0 && dot3 <= 0 && dot2 + dot3 >= dot1);
            }
            else
            {
                return (dot2 >= 0 && dot3 >= 0 && dot2 + dot3 <= dot1);
            }
        }
        /// <summary>
        /// GetDistAtPoint throws when the point is not on the curve, so catching any exception
        /// turns the call into a yes/no test.
        /// </summary>
        public static bool IsPointOnCurveGDAP(Curve cv, Point3d pt)
        {
            try { cv.GetDistAtPoint(pt); return true; }
            catch { }
            return false;
        }
        /// <summary>
        /// Solves the plane A·x + B·y + C·z + D = 0 through the three vertices for z at (x, y), in
        /// decimal arithmetic and rounded to 3 places. Example: vertices (0,0,10), (1,0,12),
        /// (0,1,14) give A=−2, B=−4, C=1, D=−10, so at (0.5, 0.5) z = 13. C is twice the signed
        /// plan area, so a triangle whose vertices line up in plan gives C = 0, and decimal
        /// division by zero throws.
        /// </summary>
        public static decimal CalcularElevacion(Point3d point, Point3d point0, Point3d point1, Point3d point2)
        {
            decimal x0 = (decimal)point0.X, x1 = (decimal)point1.X, x2 = (decimal)point2.X, y0 = (decimal)point0.Y, y1 = (decimal)point1.Y, y2 = (decimal)point2.Y, z0 = (decimal)point0.Z, z1 = (decimal)point1.Z, z2 = (decimal)point2.Z, x = (decimal)point.X, y = (decimal)point.Y;
            decimal A = y0 * (z1 - z2) + y1 * (z2 - z0) + y2 * (z0 - z1);
            decimal B = z0 * (x1 - x2) + z1 * (x2 - x0) + z2 * (x0 - x1);
            decimal C = x0 * (y1 - y2) + x1 * (y2 - y0) + x2 * (y0 - y1);
            decimal D = -x0 * (y1 * z2 - y2 * z1) - x1 * (y2 * z0 - y0 * z2) - x2 * (y0 * z1 - y1 * z0);

            decimal result = -(A * x + B * y + D) / C;
            return Math.Round(result, 3);
        }
        private double EscalaX(double Valor)
        {
            return ValorX * Valor / RealX;
        }
        /// <summary>
        /// Any positive part keeps the sum even if the other part is negative: (−1, 500) gives
        /// −500, while (0, 0) or (−1, −5) gives 0.
        /// </summary>
        internal double CrearDistanciaInicial(double KM, double m)
        {
            if (KM > 0 || m > 0)
                return (KM * 1000) + m;
            else
                return 0;
        }
        private double EscalaY(double Valor)
        {
            return ValorY * Valor / RealY;
        }
        /// <summary>
        /// Formats metres as kilometres, "+", and metres padded to three integer digits with two
        /// decimals: 2350.5 gives "2+350.50", 1005 gives "1+005.00". Math.Floor makes negatives
        /// borrow: −250 gives "-1+750.00".
        /// </summary>
        internal string FormatoN(double Distancia)
        {
            var MSM = Math.Floor(Distancia / 1000);
            var MCM = Math.Abs(Distancia - (MSM * 1000));
            if (MCM == 0)
            {
                return MSM.ToString() + "+000.00";
            }
            else if (MCM < 10)
            {
                return MSM.ToString() + "+00" + MCM.ToString("F");
            }
            else if (MCM < 100)
            {
                return MSM.ToString() + "+0" + MCM.ToString("F");
            }
            else { return MSM.ToString() + "+" + MCM.ToString("F"); }
        }
        /// <summary>
        /// Looks up the selected entities by handle string in the line, polyline, text and polygon
        /// repositories, filtered by IdGranPadre, and removes them together. At least one selected
        /// handle must match a polygon, because First throws on an empty list.
        /// </summary>
        public void EliminarElementos(Autodesk.AutoCAD.DatabaseServices.ObjectId[] ids, LiteDB.ObjectId IdGranPadre)
        {
            DibujosPerfil DPerfil;
            List<Polilinea> polilineas = new List<Polilinea>();
            List<Linea> Lineas = new List<Linea>();
            List<Texto> Textos = new List<Texto>();
            List<Poligono> Poligonos = new List<Poligono>();

            DPerfil = new DibujosPerfil(SD);

            Lineas = SD.RepositorioLineaPerfil.ObtenerLista(ids.Select(x => x.Handle.Value.ToString()).ToList(), IdGranPadre);
            polilineas = SD.RepositorioPolilineaEje.ObtenerLista(ids.Select(x => x.Handle.Value.ToString()).ToList(), IdGranPadre);
            Textos = SD.RepositorioTextoPerfil.ObtenerLista(ids.Select(x => x.Handle.Value.ToString()).ToList(), IdGranPadre);
            Poligonos = SD.RepositorioPoligonoPerfil.ObtenerLista(ids.Select(x => x.Handle.Value.ToString()).ToList(), IdGranPadre);
            DPerfil.EliminarElementos(Lineas, Textos, polilineas, Poligonos.First());
            SD.GuardarDB();
        }
        /// <summary>
        /// Removes the drawn elements of a stored profile and saves; the PerfilLongitudinal record
        /// itself is kept.
        /// </summary>
        public void EliminarElementos(PerfilLongitudinal Perfil)
        {
            DibujosPerfil DPerfil = new DibujosPerfil(SD);
            Perfil Perfiles = Perfil.FormularioPerfil.Perfil;
            DPerfil.EliminarElementos(Perfiles.Lineas, Perfiles.Graduacion, Perfiles.Perfiles, Perfiles.Marco);
            SD.GuardarDB();
        }
        /// <summary>
        /// Removes the whole drawing form and then the PerfilLongitudinal record, saving after
        /// both.
        /// </summary>
        public void EliminarTodo(PerfilLongitudinal Perfil)
        {
            DibujosPerfil DPerfil = new DibujosPerfil(SD, Perfil.FormularioPerfil);
            DPerfil.EliminarFormulario();
            SD.RepositorioPerfilLongitudinal.Eliminar(Perfil.Id);
            SD.GuardarDB();
        }
        /// <summary>
        /// Removes the drawn elements and the inner Perfil record by its own Id, not the
        /// PerfilLongitudinal record.
        /// </summary>
        public void EliminarPerfil(FormularioPerfil Formulario)
        {
            DibujosPerfil DPerfil = new DibujosPerfil(SD, Formulario);
            Perfil Perfiles = Formulario.Perfil;
            DPerfil.EliminarElementos(Perfiles.Lineas, Perfiles.Graduacion, Perfiles.Perfiles, Perfiles.Marco);
            SD.RepositorioPerfil.Eliminar(Perfiles.Id);
            SD.GuardarDB();
        }
        /// <summary>
        /// The new record Id is set as the form's parent before anything is built.
        /// Formulario.Perfil is filled before CrearFormulario runs in the initializer below.
        /// DPerfil was created with this same Formulario object.
        /// </summary>
        public void CrearPerfil(FormularioPerfil Formulario, Eje Eje, Triangulacion Triangulacion, Point3d Origen)
        {
            ObjectId Id = ObjectId.NewObjectId();
            Formulario.IdPadre = Id;
            DibujosPerfil DPerfil = new DibujosPerfil(SD, Formulario);
            Formulario.Perfil = ArmarPerfil(Eje, Triangulacion, Formulario, Origen);
            PerfilLongitudinal Perfil = new PerfilLongitudinal()
            {
                Id = Id,
                Nombre = Formulario.Nombre,
                FormularioPerfil = DPerfil.CrearFormulario(Eje.Id),
                FechaCreacion = DateTime.Now
            };
            SD.RepositorioPerfilLongitudinal.Crear(Perfil);
            SD.GuardarDB();
        }
        /// <summary>
        /// Rebuilds the profile from the stored triangulation and polyline ids at the stored
        /// origin, so changed source data is picked up. If either source no longer exists, nothing
        /// is changed or saved.
        /// </summary>
        public void ActualizarPerfil(PerfilLongitudinal Perfil)
        {
            DibujosPerfil DPerfil = new DibujosPerfil(SD, Perfil.FormularioPerfil);
            Perfil Perfiles = Perfil.FormularioPerfil.Perfil;
            Triangulacion Triangulacion = ObtenerTriangulacion(Perfiles.IdTriangulacion);
            Eje Eje = ObtenerEje(Perfiles.IdEje);
            if (Triangulacion != null && Eje != null)
            {
                Point3d Origen = new Point3d(Perfiles.Origen.Item1, Perfiles.Origen.Item2, Perfiles.Origen.Item3);
                Perfil.FormularioPerfil.Perfil = ArmarPerfil(Eje, Triangulacion, Perfil.FormularioPerfil, Origen);
                DPerfil.ActualizarFormulario(Perfil.Id);
                SD.RepositorioPerfilLongitudinal.Actualizar(Perfil);
                SD.GuardarDB();
            }
        }
    }
}
