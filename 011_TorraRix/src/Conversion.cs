/*
 * Converts geometry between KML (SharpKml), NetTopologySuite (NTS), AutoCAD entities, Mapsui map
 * features and the stored Punto, Polilinea and Poligono records. AutoCAD entities are read into
 * NTS geometries and then wrapped in records whose Geometria holds WKT projected into
 * Proyeccion.WebMercator() and whose Position or Vertices hold coordinates projected from Origen
 * to Destino. Records are turned back into NTS through WKTReader and then into styled Mapsui
 * features for display. Free text is split into regex groups by ObtenerPuntoCadena, and
 * ObtenerPuntoNet turns those groups into a point. All members are static and share no state.
 */
using Autodesk.AutoCAD.Geometry;
using Dreambuild.AutoCAD;
using GALDANEXCommon;
using MileLio.AutoCAD;
using MileLio.Topografia.Formularios;
using MileLio.Topografia.Geometrias;
using LiteDB;
using Mapsui.Layers;
using Mapsui.Providers;
using Mapsui.Styles;
using NetTopologySuite.Geometries;
using NetTopologySuite.IO;
using ProjNet.CoordinateSystems;
using SharpKml.Base;
using SharpKml.Engine;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text.RegularExpressions;
using System.Windows.Forms;
using DBPoint = Autodesk.AutoCAD.DatabaseServices.DBPoint;
using Face = Autodesk.AutoCAD.DatabaseServices.Face;
using Line = Autodesk.AutoCAD.DatabaseServices.Line;
using LineString = NetTopologySuite.Geometries.LineString;
using Point = NetTopologySuite.Geometries.Point;
using Polygon = NetTopologySuite.Geometries.Polygon;
using Polyline = Autodesk.AutoCAD.DatabaseServices.Polyline;
using Polyline3d = Autodesk.AutoCAD.DatabaseServices.Polyline3d;

namespace TorraRix
{
    /// <summary>
    /// Stateless set of conversion helpers; every method builds new objects from its arguments.
    /// </summary>
    public class Conversion
    {
        /// <summary>
        /// Builds a 3D NTS point as longitude, latitude, altitude; a missing KML altitude becomes
        /// 0. The label array is kept in UserData, where EstilosMapa.CrearEstiloPuntoMapa later
        /// reads it to style the point.
        /// </summary>
        public static Point PointKMLToPointNet(SharpKml.Dom.Point point, string[] etiquetas)
        {
            return new Point(point.Coordinate.Longitude, point.Coordinate.Latitude, point.Coordinate.Altitude.GetValueOrDefault()) { UserData = etiquetas };
        }

        /// <summary>
        /// Each KML coordinate becomes an XYZ coordinate in longitude, latitude, altitude order; an
        /// absent altitude becomes 0.
        /// </summary>
        public static LineString LineStringKMLToLineStringNet(SharpKml.Dom.LineString Line)
        {
            var coordinates = Line.Coordinates.Select(x => new CoordinateZ(x.Longitude, x.Latitude, x.Altitude.GetValueOrDefault())).ToArray();
            return new LineString(coordinates);
        }

        /// <summary>
        /// Only the outer boundary ring is read, so inner boundaries (holes) are not carried into
        /// the NTS polygon. NTS requires that ring to be closed and to have at least four
        /// coordinates.
        /// </summary>
        public static Polygon PolygonKMLToPolygonNet(SharpKml.Dom.Polygon Polygon)
        {
            var coordinates = Polygon.OuterBoundary.LinearRing.Coordinates.Select(x => new CoordinateZ(x.Longitude, x.Latitude, x.Altitude.GetValueOrDefault())).ToArray();
            return new Polygon(new LinearRing(coordinates));
        }

        /// <summary>
        /// Wraps an NTS point in a styled Mapsui feature. When Proyectar is set, the map position
        /// comes from Proyeccion.ProyeccionA, and a null result makes the method return null.
        /// Otherwise the point's own X and Y are used. The "Punto" entry always holds the
        /// unprojected input point, not the map position.
        /// </summary>
        public static Feature GuardarPuntoFeature(Point Punto, bool Proyectar, CoordinateSystem Origen, CoordinateSystem Destino)
        {
            Tuple<double, double, double> puntoMapa = new Tuple<double, double, double>(0, 0, 0);
            if (Proyectar)
            {
                puntoMapa = Proyeccion.ProyeccionA(Punto, Origen, Destino);
                if (puntoMapa == null)
                    return null;
            }
            else
            {
                // Without projection the input coordinates are assumed to already be in the map's
                // coordinate system.
                puntoMapa = new Tuple<double, double, double>(Punto.X, Punto.Y, Punto.Z);
            }

            if (puntoMapa != null)
            {
                // Mapsui geometry is 2D here, so the third tuple item (Z) is not placed on the
                // map.
                Feature f = new Feature { Geometry = new Mapsui.Geometries.Point { X = puntoMapa.Item1, Y = puntoMapa.Item2 }, ["Punto"] = Punto };
                // Styles come from the point's UserData, which holds the labels from
                // PointKMLToPointNet, ObtenerPuntoNet or the record's Etiquetas.
                var estilospunto = EstilosMapa.CrearEstiloPuntoMapa(Punto.UserData);
                foreach (var estilo in estilospunto)
                {
                    f.Styles.Add(estilo);
                }
                return f;
            }
            return null;
        }

        /// <summary>
        /// Rebuilds a map feature from a stored Punto. The WKT in Geometria is used as is, with no
        /// projection step; the *CADTo* methods in this class fill that field with a projection
        /// into WebMercator. A null Geometria gives a null result.
        /// </summary>
        public static Feature ActualizarPuntoFeature(Punto Punto)
        {
            var puntonet = RecuperarPuntoFromWKT(Punto.Geometria);
            if (Punto.Etiquetas != null && puntonet != null)
            {
                // The stored labels replace UserData so that the styling below shows each label's
                // Contenido text.
                puntonet.UserData = Punto.Etiquetas.Select(x => x.Contenido).ToArray();
            }

            if (puntonet != null)
            {
                // Here "Punto" holds the point parsed from WKT, whereas GuardarPuntoFeature stores
                // the caller's point under the same key.
                Feature f = new Feature { Geometry = new Mapsui.Geometries.Point { X = puntonet.X, Y = puntonet.Y }, ["Punto"] = puntonet };
                var estilospunto = EstilosMapa.CrearEstiloPuntoMapa(puntonet.UserData);
                foreach (var estilo in estilospunto)
                {
                    f.Styles.Add(estilo);
                }
                return f;
            }
            return null;
        }

        /// <summary>
        /// Parses the stored WKT and keeps only X and Y of each vertex for the Mapsui line; the
        /// full NTS line, including Z, stays under "Polilinea".
        /// </summary>
        public static Feature ActualizarPolilineaFeature(Polilinea Polilinea)
        {
            LineString polilineanet = RecuperarPolilineaFromWKT(Polilinea.Geometria);
            if (polilineanet != null)
            {
                Feature f = new Feature { Geometry = new Mapsui.Geometries.LineString(polilineanet.Coordinates.Select(x => new Mapsui.Geometries.Point(x.X, x.Y))), ["Polilinea"] = polilineanet };
                f.Styles.Add(EstilosMapa.CrearEstiloPolilineaMapa());
                return f;
            }
            return null;
        }

        /// <summary>
        /// Same pattern as ActualizarPolilineaFeature: the WKT polygon's coordinates become the
        /// single Mapsui ring, and the NTS polygon is kept under "Poligono".
        /// </summary>
        public static Feature ActualizarPoligonoFeature(Poligono Poligono)
        {
            Polygon poligononet = RecuperarPoligonoFromWKT(Poligono.Geometria);
            if (poligononet != null)
            {
                Feature f = new Feature
                {
                    Geometry = new Mapsui.Geometries.Polygon(
                        new Mapsui.Geometries.LinearRing(
                            poligononet.Coordinates.Select(
                                x => new Mapsui.Geometries.Point(x.X, x.Y)))),
                    ["Poligono"] = poligononet
                };
                f.Styles.Add(EstilosMapa.CrearEstiloPoligonoMapa());
                return f;
            }
            return null;
        }

        /// <summary>
        /// Projects every polygon coordinate in one call when Proyectar is set; a null list aborts
        /// with null. The feature keeps the original, unprojected polygon under "Poligono".
        /// </summary>
        public static Feature GuardarPoligonoFeature(Polygon Poligono, bool Proyectar, CoordinateSystem Origen, CoordinateSystem Destino)
        {
            List<(double, double, double)> poligono;
            if (Proyectar)
            {
                // Coordinates are passed as (X, Y, Z) tuples; the returned list is read
                // positionally, with Item1 as map X and Item2 as map Y.
                poligono = Proyeccion.ProyeccionLista(Poligono.Coordinates.Select(x => (x.X, x.Y, x.Z)), Origen, Destino);
                if (poligono == null)
                    return null;
            }
            else
                poligono = Poligono.Coordinates.Select(x => (x.X, x.Y, x.Z)).ToList();

            Feature f = new Feature
            {
                Geometry = new Mapsui.Geometries.Polygon(
                    new Mapsui.Geometries.LinearRing(
                        poligono.Select(
                            x => new Mapsui.Geometries.Point { X = x.Item1, Y = x.Item2 }))),
                ["Poligono"] = Poligono
            };
            f.Styles.Add(EstilosMapa.CrearEstiloPoligonoMapa());
            return f;
        }

        /// <summary>
        /// Line counterpart of GuardarPoligonoFeature: optional projection of all vertices, null on
        /// projection failure, and the unprojected LineString kept under "Polilinea".
        /// </summary>
        public static Feature GuardarPolilineaFeature(LineString Polilinea, bool Proyectar, CoordinateSystem Origen, CoordinateSystem Destino)
        {
            List<(double, double, double)> polilinea;
            if (Proyectar)
            {
                polilinea = Proyeccion.ProyeccionLista(Polilinea.Coordinates.Select(x => (x.X, x.Y, x.Z)), Origen, Destino);
                if (polilinea == null)
                    return null;
            }
            else
                polilinea = Polilinea.Coordinates.Select(x => (x.X, x.Y, x.Z)).ToList();

            Feature f = new Feature
            {
                Geometry = new Mapsui.Geometries.LineString(
                    polilinea.Select(
                            x => new Mapsui.Geometries.Point { X = x.Item1, Y = x.Item2 })),
                ["Polilinea"] = Polilinea
            };
            f.Styles.Add(EstilosMapa.CrearEstiloPolilineaMapa());
            return f;
        }

        /// <summary>
        /// Null WKT yields null. Otherwise the text is parsed, and the cast throws
        /// InvalidCastException if the WKT describes a geometry other than a point.
        /// </summary>
        public static Point RecuperarPuntoFromWKT(string WKT)
        {
            WKTReader lector = new WKTReader();
            if (WKT == null)
                return null;
            Geometry geometry = lector.Read(WKT);
            return (Point)geometry;
        }

        /// <summary>
        /// As with points: null in gives null out, and the cast fails if the WKT is not a
        /// LINESTRING.
        /// </summary>
        public static LineString RecuperarPolilineaFromWKT(string WKT)
        {
            WKTReader lector = new WKTReader();
            if (WKT == null)
                return null;
            Geometry geometry = lector.Read(WKT);
            return (LineString)geometry;
        }

        /// <summary>
        /// As with points: null in gives null out, and the cast fails if the WKT is not a POLYGON.
        /// </summary>
        public static Polygon RecuperarPoligonoFromWKT(string WKT)
        {
            WKTReader lector = new WKTReader();
            if (WKT == null)
                return null;
            Geometry geometry = lector.Read(WKT);
            return (Polygon)geometry;
        }

        /// <summary>
        /// Turns regex groups from ObtenerPuntoCadena into a point using one of eight layouts
        /// chosen by Patron (0 to 7). Any other Patron, or too few groups for the layout, returns
        /// null. Layouts 0 to 3 start with coordinates; 4 to 7 start with a name group that
        /// GenerarLista puts in UserData[0]. Groups after the coordinates are joined into
        /// UserData[1]. Example: "P1 100 200 10 borde" gives 5 groups; Patron 4 yields X=100,
        /// Y=200, Z=10 and UserData {"P1", "borde", ""}.
        /// </summary>
        public static Point ObtenerPuntoNet(List<Group> datosEncontrados, int Patron)
        {
            Point puntonet = null;
            switch (Patron + 1)
            {
                // Layout: X Y Z. Exactly 3 groups gives a point with no UserData; more groups
                // attach the extras as the description.
                case 1:
                    if (datosEncontrados.Count() == 3)
                    {
                        puntonet = new Point(
                            CambiarNumero(datosEncontrados.ElementAt(0).Value),
                            CambiarNumero(datosEncontrados.ElementAt(1).Value),
                            CambiarNumero(datosEncontrados.ElementAt(2).Value));
                    }
                    else if (datosEncontrados.Count() > 3)
                    {
                        puntonet = new Point(
                            CambiarNumero(datosEncontrados.ElementAt(0).Value),
                            CambiarNumero(datosEncontrados.ElementAt(1).Value),
                            CambiarNumero(datosEncontrados.ElementAt(2).Value))
                        { UserData = GenerarLista(datosEncontrados, false, 3) };
                    }
                    break;

                // Layout: X Y with no elevation, so the NTS point is 2D.
                case 2:
                    if (datosEncontrados.Count() == 2)
                    {
                        puntonet = new Point(
                            CambiarNumero(datosEncontrados.ElementAt(0).Value),
                            CambiarNumero(datosEncontrados.ElementAt(1).Value));
                    }
                    else if (datosEncontrados.Count() > 2)
                    {
                        puntonet = new Point(
                            CambiarNumero(datosEncontrados.ElementAt(0).Value),
                            CambiarNumero(datosEncontrados.ElementAt(1).Value))
                        { UserData = GenerarLista(datosEncontrados, false, 2) };
                    }
                    break;

                // Layout: Y X Z. The first two groups are swapped, so group 1 becomes X and group
                // 0 becomes Y.
                case 3:
                    if (datosEncontrados.Count() == 3)
                    {
                        puntonet = new Point(
                            CambiarNumero(datosEncontrados.ElementAt(1).Value),
                            CambiarNumero(datosEncontrados.ElementAt(0).Value),
                            CambiarNumero(datosEncontrados.ElementAt(2).Value));
                    }
                    else if (datosEncontrados.Count() > 3)
                    {
                        puntonet = new Point(
                            CambiarNumero(datosEncontrados.ElementAt(1).Value),
                            CambiarNumero(datosEncontrados.ElementAt(0).Value),
                            CambiarNumero(datosEncontrados.ElementAt(2).Value))
                        { UserData = GenerarLista(datosEncontrados, false, 3) };
                    }
                    break;

                // Layout: Y X, the swapped 2D form of case 2.
                case 4:
                    if (datosEncontrados.Count() == 2)
                    {
                        puntonet = new Point(
                            CambiarNumero(datosEncontrados.ElementAt(1).Value),
                            CambiarNumero(datosEncontrados.ElementAt(0).Value));
                    }
                    else if (datosEncontrados.Count() > 2)
                    {
                        puntonet = new Point(
                            CambiarNumero(datosEncontrados.ElementAt(1).Value),
                            CambiarNumero(datosEncontrados.ElementAt(0).Value))
                        { UserData = GenerarLista(datosEncontrados, false, 2) };
                    }
                    break;

                // Layout: name X Y Z. UserData is set even with exactly 4 groups, so the name is
                // always kept and the description is then empty.
                case 5:
                    if (datosEncontrados.Count() == 4)
                    {
                        puntonet = new Point(
                            CambiarNumero(datosEncontrados.ElementAt(1).Value),
                            CambiarNumero(datosEncontrados.ElementAt(2).Value),
                            CambiarNumero(datosEncontrados.ElementAt(3).Value));
                        puntonet.UserData = GenerarLista(datosEncontrados, true, 4);
                    }
                    else if (datosEncontrados.Count() > 4)
                    {
                        puntonet = new Point(
                            CambiarNumero(datosEncontrados.ElementAt(1).Value),
                            CambiarNumero(datosEncontrados.ElementAt(2).Value),
                            CambiarNumero(datosEncontrados.ElementAt(3).Value));
                        puntonet.UserData = GenerarLista(datosEncontrados, true, 4);
                    }

                    break;

                // Layout: name X Y. At least 3 groups are needed, and the name is always stored.
                case 6:
                    if (datosEncontrados.Count() == 3)
                    {
                        puntonet = new Point(
                            CambiarNumero(datosEncontrados.ElementAt(1).Value),
                            CambiarNumero(datosEncontrados.ElementAt(2).Value));
                        puntonet.UserData = GenerarLista(datosEncontrados, true, 3);
                    }
                    else if (datosEncontrados.Count() > 3)
                    {
                        puntonet = new Point(
                            CambiarNumero(datosEncontrados.ElementAt(1).Value),
                            CambiarNumero(datosEncontrados.ElementAt(2).Value));
                        puntonet.UserData = GenerarLista(datosEncontrados, true, 3);
                    }
                    break;

                // Layout: name Y X Z. X is read from group 2 and Y from group 1.
                case 7:
                    if (datosEncontrados.Count() == 4)
                    {
                        puntonet = new Point(
                            CambiarNumero(datosEncontrados.ElementAt(2).Value),
                            CambiarNumero(datosEncontrados.ElementAt(1).Value),
                            CambiarNumero(datosEncontrados.ElementAt(3).Value));
                        puntonet.UserData = GenerarLista(datosEncontrados, true, 4);
                    }
                    else if (datosEncontrados.Count() > 4)
                    {
                        puntonet = new Point(
                            CambiarNumero(datosEncontrados.ElementAt(2).Value),
                            CambiarNumero(datosEncontrados.ElementAt(1).Value),
                            CambiarNumero(datosEncontrados.ElementAt(3).Value));
                        puntonet.UserData = GenerarLista(datosEncontrados, true, 4);
                    }
                    break;

                // Layout: name Y X, the 2D form of case 7.
                case 8:
                    if (datosEncontrados.Count() == 3)
                    {
                        puntonet = new Point(
                            CambiarNumero(datosEncontrados.ElementAt(2).Value),
                            CambiarNumero(datosEncontrados.ElementAt(1).Value));
                        puntonet.UserData = GenerarLista(datosEncontrados, true, 3);
                    }
                    else if (datosEncontrados.Count() > 3)
                    {
                        puntonet = new Point(
                            CambiarNumero(datosEncontrados.ElementAt(2).Value),
                            CambiarNumero(datosEncontrados.ElementAt(1).Value));
                        puntonet.UserData = GenerarLista(datosEncontrados, true, 3);
                    }
                    break;
            }
            return puntonet;
        }

        /// <summary>
        /// Parses with double.TryParse under the current culture; a token that fails to parse, such
        /// as a word in a coordinate position, silently becomes 0.
        /// </summary>
        public static double CambiarNumero(string numerotexto)
        {
            double numero = 0;
            if (double.TryParse(numerotexto, out numero))
            {
                return numero;
            }
            else
            {
                return numero;
            }
        }

        /// <summary>
        /// Always returns three strings. [0] is the first group when N is set (the name) and empty
        /// otherwise. [1] joins, with single spaces, every group from index Nskip on, or is empty
        /// if none remain. [2] is always empty. Example: groups P1,100,200,10,borde with N=true and
        /// Nskip=4 give {"P1", "borde", ""}.
        /// </summary>
        public static string[] GenerarLista(List<Group> datosEncontrados, bool N, int Nskip)
        {
            var p = new string[3];
            if (N)
            {
                p[0] = datosEncontrados.ElementAt(0).Value;
            }
            else
                p[0] = string.Empty;
            if (Nskip < datosEncontrados.Count())
                p[1] = string.Join(" ", datosEncontrados.Skip(Nskip).Select(x => x.Value).ToList());
            else
                p[1] = string.Empty;
            p[2] = string.Empty;
            return p;
        }

        /// <summary>
        /// Splits text into tokens in order. Each regex match is either a number (digits and
        /// hyphens, with an optional dot part) in group 1 or a word in group 2. Whichever group
        /// took part in the match is added, so the list has one group per token. Spaces and other
        /// punctuation separate tokens and are dropped.
        /// </summary>
        public static List<Group> ObtenerPuntoCadena(string text)
        {
            int patterncount = 0;
            List<Group> grupos = new List<Group>();
            // The numeric branch is tried first, so "-12.5" becomes one numeric token. A leading
            // letter sends the whole word, such as "P1", to the word branch.
            string pattern = @"([-\d]+\.[-\d]+|[-\d]+)|(\w+)";
            Regex expresion = new Regex(pattern, RegexOptions.IgnoreCase);
            for (Match match = expresion.Match(text); match.Success; match = match.NextMatch())
            {
                for (patterncount = 1; patterncount <= 2; patterncount++)
                {
                    Group group = match.Groups[patterncount];
                    // Only one of the two alternatives takes part in a match, and the other group
                    // has no captures.
                    if (group.Captures.Count > 0)
                    {
                        grupos.Add(group);
                    }
                }
            }
            return grupos;
        }

        /// <summary>
        /// Creates a Punto record from an AutoCAD DBPoint; a missing point gives null. Geometria is
        /// WKT projected from Origen, or from ProyeccionAlbers when Origen is null, into
        /// WebMercator. Posicion is always projected from Origen to Destino whatever Op is; Op is
        /// only stored in Proyectar.
        /// </summary>
        public static Punto PointCADToPunto(Autodesk.AutoCAD.DatabaseServices.ObjectId id, FormularioGeografico Formulario, bool Op, CoordinateSystem Origen, CoordinateSystem Destino)
        {
            Point punto = PointCADToPointNet(id);
            if (punto == null)
                return null;
            // The unqualified ObjectId here is LiteDB's, which supplies fresh record ids, unlike
            // the fully qualified AutoCAD ObjectId parameter. IdPadre links the record to the form
            // and IdGranPadre to the form's own parent.
            Punto p = new Punto
            {
                Id = ObjectId.NewObjectId(),
                IdPadre = Formulario.Id,
                Geometria = Proyeccion.ProyeccionPuntoNet(punto, Origen ?? Proyeccion.ProyeccionAlbers(), Proyeccion.WebMercator()),
                Posicion = Proyeccion.ProyeccionA(punto, Origen, Destino),
                Handle = string.Empty,
                Etiquetas = null,
                IdGranPadre = Formulario.IdPadre,
                Proyectar = Op,
                FechaCreacion = DateTime.Now
            };
            return p;
        }

        /// <summary>
        /// Creates a Polilinea from an AutoCAD 3D polyline. Geometria uses the same Albers-default
        /// to WebMercator projection as the point case. Vertices come from the overload that takes
        /// Op, so here the flag does decide how the stored vertices are produced.
        /// </summary>
        public static Polilinea Polyline3dCADToPolilinea(Autodesk.AutoCAD.DatabaseServices.ObjectId id, FormularioGeografico Formulario, bool Op, CoordinateSystem Origen = null, CoordinateSystem Destino = null)
        {
            LineString punto = Polyline3dCADToLineStringNet(id);
            if (punto == null)
                return null;
            Polilinea p = new Polilinea
            {
                Id = ObjectId.NewObjectId(),
                IdPadre = Formulario.Id,
                Geometria = Proyeccion.ProyeccionLineString(punto, Origen ?? Proyeccion.ProyeccionAlbers(), Proyeccion.WebMercator()),
                Vertices = Proyeccion.ProyeccionLineString(punto, Op, Origen, Destino),
                Handle = string.Empty,
                IdGranPadre = Formulario.IdPadre,
                Proyectar = Op,
                FechaCreacion = DateTime.Now
            };
            return p;
        }

        /// <summary>
        /// Polygon form of Polyline3dCADToPolilinea. The polyline's vertices become the polygon's
        /// shell, so the NTS ring-closure rule applies to them.
        /// </summary>
        public static Poligono Polyline3dCADToPoligono(Autodesk.AutoCAD.DatabaseServices.ObjectId id, FormularioGeografico Formulario, bool Op, CoordinateSystem Origen = null, CoordinateSystem Destino = null)
        {
            Polygon punto = Polyline3dCADToPolygonNet(id);
            if (punto == null)
                return null;
            Poligono p = new Poligono
            {
                Id = ObjectId.NewObjectId(),
                IdPadre = Formulario.Id,
                Geometria = Proyeccion.ProyeccionPolygon(punto, Origen ?? Proyeccion.ProyeccionAlbers(), Proyeccion.WebMercator()),
                Vertices = Proyeccion.ProyeccionPolygon(punto, Op, Origen, Destino),
                Handle = string.Empty,
                IdGranPadre = Formulario.IdPadre,
                Proyectar = Op,
                FechaCreacion = DateTime.Now
            };
            return p;
        }

        /// <summary>
        /// Same as Polyline3dCADToPolilinea, but reads a 2D lightweight Polyline.
        /// </summary>
        public static Polilinea PolylineCADToPolilinea(Autodesk.AutoCAD.DatabaseServices.ObjectId id, FormularioGeografico Formulario, bool Op, CoordinateSystem Origen = null, CoordinateSystem Destino = null)
        {
            LineString punto = PolylineCADToLineStringNet(id);
            if (punto == null)
                return null;
            Polilinea p = new Polilinea
            {
                Id = ObjectId.NewObjectId(),
                IdPadre = Formulario.Id,
                Geometria = Proyeccion.ProyeccionLineString(punto, Origen ?? Proyeccion.ProyeccionAlbers(), Proyeccion.WebMercator()),
                Vertices = Proyeccion.ProyeccionLineString(punto, Op, Origen, Destino),
                Handle = string.Empty,
                IdGranPadre = Formulario.IdPadre,
                Proyectar = Op,
                FechaCreacion = DateTime.Now
            };
            return p;
        }

        /// <summary>
        /// Polygon form of PolylineCADToPolilinea. Origen and Destino are passed through to
        /// PolylineCADToPolygonNet as well as to the projections.
        /// </summary>
        public static Poligono PolylineCADToPoligono(Autodesk.AutoCAD.DatabaseServices.ObjectId id, FormularioGeografico Formulario, bool Op, CoordinateSystem Origen = null, CoordinateSystem Destino = null)
        {
            Polygon punto = PolylineCADToPolygonNet(id, Origen, Destino);
            if (punto == null)
                return null;
            Poligono p = new Poligono
            {
                Id = ObjectId.NewObjectId(),
                IdPadre = Formulario.Id,
                Geometria = Proyeccion.ProyeccionPolygon(punto, Origen ?? Proyeccion.ProyeccionAlbers(), Proyeccion.WebMercator()),
                Vertices = Proyeccion.ProyeccionPolygon(punto, Op, Origen, Destino),
                Handle = string.Empty,
                IdGranPadre = Formulario.IdPadre,
                Proyectar = Op,
                FechaCreacion = DateTime.Now
            };
            return p;
        }

        /// <summary>
        /// Rebuilds an NTS line from the stored Vertices tuples, keeping Z. An empty array yields
        /// null, and a null array would throw.
        /// </summary>
        public static LineString RecuperarLineStringToPolilinea(Polilinea Polilinea)
        {
            if (Polilinea.Vertices.Length != 0)
            {
                Coordinate[] coordinates = Polilinea.Vertices.Select(x => new CoordinateZ(x.Item1, x.Item2, x.Item3)).ToArray();
                var lineString = new LineString(coordinates);
                return lineString;
            }
            return null;
        }

        /// <summary>
        /// Builds a polygon shell from the stored Vertices, so they must form a closed ring of at
        /// least four points or the LinearRing constructor throws. An empty array yields null.
        /// </summary>
        public static Polygon RecuperarLineStringToPoligono(Poligono Poligono)
        {
            if (Poligono.Vertices.Length != 0)
            {
                Coordinate[] coordinates = Poligono.Vertices.Select(x => new CoordinateZ(x.Item1, x.Item2, x.Item3)).ToArray();
                var lineString = new Polygon(new LinearRing(coordinates));
                return lineString;
            }
            return null;
        }

        /// <summary>
        /// Reads the DBPoint behind an AutoCAD id; when QOpenForRead gives null, the result is
        /// null. Z is kept.
        /// </summary>
        public static Point PointCADToPointNet(Autodesk.AutoCAD.DatabaseServices.ObjectId id)
        {
            var punto = id.QOpenForRead<DBPoint>();
            if (punto != null)
            {
                var puntonet = new Point(punto.Position.X, punto.Position.Y, punto.Position.Z);
                return new Point(puntonet.X, puntonet.Y, puntonet.Z);
            }
            return null;
        }

        /// <summary>
        /// Builds a 3D NTS point from a coordinate tuple; a null tuple gives null.
        /// </summary>
        public static Point PointCADToPointNet(Tuple<double, double, double> PuntoCAD)
        {
            if (PuntoCAD != null)
            {
                Point puntonet = new Point(PuntoCAD.Item1, PuntoCAD.Item2, PuntoCAD.Item3);
                return new Point(puntonet.X, puntonet.Y, puntonet.Z);
            }
            return null;
        }

        /// <summary>
        /// A null tuple maps to Point3d.Origin (0,0,0) instead of null, so callers always get a
        /// usable point.
        /// </summary>
        public static Point3d TupleToPoint3d(Tuple<double, double, double> PuntoCAD)
        {
            if (PuntoCAD != null)
            {
                Point puntonet = new Point(PuntoCAD.Item1, PuntoCAD.Item2, PuntoCAD.Item3);
                return new Point3d(puntonet.X, puntonet.Y, puntonet.Z);
            }
            return Point3d.Origin;
        }

        /// <summary>
        /// Because TupleToPoint3d is used, a missing endpoint becomes the drawing origin rather
        /// than an error.
        /// </summary>
        public static Line LineaToLine(Linea Linea)
        {
            if (Linea != null)
            {
                Line l = new Line(TupleToPoint3d(Linea.PuntoInicial), TupleToPoint3d(Linea.PuntoFinal));
                return l;
            }
            return null;
        }

        /// <summary>
        /// Builds a three-vertex AutoCAD Face with every edge visible; a null triangle gives null,
        /// and null vertices fall back to the origin.
        /// </summary>
        public static Face TrianguloToFace(Triangulo Triangulo)
        {
            if (Triangulo != null)
            {
                Face l = new Face(TupleToPoint3d(Triangulo.Vertice1), TupleToPoint3d(Triangulo.Vertice2), TupleToPoint3d(Triangulo.Vertice3), true, true, true, true);
                return l;
            }
            return null;
        }

        /// <summary>
        /// Reads the vertices of a 3D polyline through GetPoints(1) and keeps X, Y and Z of each
        /// one in order.
        /// </summary>
        public static LineString Polyline3dCADToLineStringNet(Autodesk.AutoCAD.DatabaseServices.ObjectId id)
        {
            var ds = id.QOpenForRead<Polyline3d>();
            if (ds != null)
            {
                LineString ls;
                Coordinate[] coordinates = ds.GetPoints(1).Select(x => new CoordinateZ(x.X, x.Y, x.Z)).ToArray();
                ls = new LineString(coordinates);
                return ls;
            }
            return null;
        }

        /// <summary>
        /// Same as Polyline3dCADToLineStringNet, but for a 2D lightweight polyline opened by id.
        /// </summary>
        public static LineString PolylineCADToLineStringNet(Autodesk.AutoCAD.DatabaseServices.ObjectId id)
        {
            var ds = id.QOpenForRead<Polyline>();
            if (ds != null)
            {
                LineString ls;
                Coordinate[] coordinates = ds.GetPoints(1).Select(x => new CoordinateZ(x.X, x.Y, x.Z)).ToArray();
                ls = new LineString(coordinates);
                return ls;
            }
            return null;
        }

        /// <summary>
        /// Overload for a polyline object already in hand, so no database read is made.
        /// </summary>
        public static LineString PolylineCADToLineStringNet(Polyline Polilinea)
        {
            if (Polilinea != null)
            {
                LineString ls;
                Coordinate[] coordinates = Polilinea.GetPoints(1).Select(x => new CoordinateZ(x.X, x.Y, x.Z)).ToArray();
                ls = new LineString(coordinates);
                return ls;
            }
            return null;
        }

        /// <summary>
        /// The polyline's points become the polygon shell directly, so the polyline's points must
        /// already close the ring.
        /// </summary>
        public static Polygon Polyline3dCADToPolygonNet(Autodesk.AutoCAD.DatabaseServices.ObjectId id)
        {
            var ds = id.QOpenForRead<Polyline3d>();
            if (ds != null)
            {
                Polygon poly;
                Coordinate[] coordinates = ds.GetPoints(1).Select(x => new CoordinateZ(x.X, x.Y, x.Z)).ToArray();
                poly = new Polygon(new LinearRing(coordinates));
                return poly;
            }
            return null;
        }

        /// <summary>
        /// Same as Polyline3dCADToPolygonNet, for a lightweight polyline. The extra
        /// coordinate-system parameters do not enter the conversion.
        /// </summary>
        public static Polygon PolylineCADToPolygonNet(Autodesk.AutoCAD.DatabaseServices.ObjectId id, CoordinateSystem Origen = null, CoordinateSystem Destino = null)
        {
            var ds = id.QOpenForRead<Polyline>();
            if (ds != null)
            {
                Polygon ls;
                Coordinate[] coordinates = ds.GetPoints(1).Select(x => new CoordinateZ(x.X, x.Y, x.Z)).ToArray();
                ls = new Polygon(new LinearRing(coordinates));
                return ls;
            }
            return null;
        }

        /// <summary>
        /// Creates an in-memory lightweight polyline with one vertex per stored tuple, in order. Z
        /// is dropped, and bulge and widths of 0 make straight segments. The entity is not added to
        /// any drawing here.
        /// </summary>
        public static Polyline PolilineaToPolyline(Polilinea Polilinea)
        {
            Polyline a = new Polyline(Polilinea.Vertices.Length);
            if (a != null)
            {
                int count = 0;
                foreach (var v in Polilinea.Vertices)
                {
                    a.AddVertexAt(count, new Point2d(v.Item1, v.Item2), 0, 0, 0);
                    count++;
                }
                return a;
            }
            return null;
        }

        /// <summary>
        /// Same construction as PolilineaToPolyline, so a Curva is drawn as straight segments
        /// between its stored vertices.
        /// </summary>
        public static Polyline CurvaToPolyline(Curva Curva)
        {
            Polyline a = new Polyline(Curva.Vertices.Length);
            if (a != null)
            {
                int count = 0;
                foreach (var v in Curva.Vertices)
                {
                    a.AddVertexAt(count, new Point2d(v.Item1, v.Item2), 0, 0, 0);
                    count++;
                }
                return a;
            }
            return null;
        }

        /// <summary>
        /// Builds a three-vertex path from the line's start point, through Origen, to its end
        /// point, all in 2D.
        /// </summary>
        public static Polyline LineaToPolyline(Linea Linea, Tuple<double, double, double> Origen)
        {
            Polyline a = new Polyline(3);
            if (a != null)
            {
                a.AddVertexAt(0, new Point2d(Linea.PuntoInicial.Item1, Linea.PuntoInicial.Item2), 0, 0, 0);
                a.AddVertexAt(1, new Point2d(Origen.Item1, Origen.Item2), 0, 0, 0);
                a.AddVertexAt(2, new Point2d(Linea.PuntoFinal.Item1, Linea.PuntoFinal.Item2), 0, 0, 0);
                return a;
            }
            return null;
        }

        /// <summary>
        /// Converts each triangle's tuples into a 3D Face with all edges visible. Unlike
        /// TrianguloToFace there is no null check, so a null triangle or vertex throws here.
        /// </summary>
        public static List<Face> TriangulosToFaces(List<Triangulo> Triangulos)
        {
            List<Face> faces = new List<Face>();
            Point3d p1, p2, p3;
            foreach (var t in Triangulos)
            {
                p1 = new Point3d(t.Vertice1.Item1, t.Vertice1.Item2, t.Vertice1.Item3);
                p2 = new Point3d(t.Vertice2.Item1, t.Vertice2.Item2, t.Vertice2.Item3);
                p3 = new Point3d(t.Vertice3.Item1, t.Vertice3.Item2, t.Vertice3.Item3);
                faces.Add(new Face(p1, p2, p3, true, true, true, true));
            }
            return faces;
        }

        /// <summary>
        /// Builds one Polilinea record per AutoCAD polyline. Geometria is projected from Albers to
        /// WebMercator, while Vertices keep the raw drawing coordinates, matching Proyectar =
        /// false. Handle and IdGranPadre are left at their defaults.
        /// </summary>
        public static List<Polilinea> PolylinesToPolilineas(List<Polyline> Polylines, ObjectId IdPadre)
        {
            List<Polilinea> polilineas = new List<Polilinea>();
            LineString lineString;
            Coordinate[] coordinates;
            foreach (var p in Polylines)
            {
                // GetPolyPoints is read twice per polyline, once for the WKT geometry and once for
                // the stored Vertices, so both describe the same point sequence.
                coordinates = p.GetPolyPoints().Select(x => new CoordinateZ(x.X, x.Y, x.Z)).ToArray();
                lineString = new LineString(coordinates);
                polilineas.Add(new Polilinea
                {
                    Id = ObjectId.NewObjectId(),
                    IdPadre = IdPadre,
                    Geometria = Proyeccion.ProyeccionLineString(lineString, Proyeccion.ProyeccionAlbers(), Proyeccion.WebMercator()),
                    Proyectar = false,
                    Vertices = p.GetPolyPoints().Select(x => Tuple.Create(x.X, x.Y, x.Z)).ToArray(),
                    FechaCreacion = DateTime.Now
                });
            }
            return polilineas;
        }
    }
}
