/*
 * Builds and refreshes the stored records Punto, Texto, Polilinea and Poligono, each with a new
 * LiteDB ObjectId, the caller's IdPadre and the creation time, from either a coordinate tuple or a
 * Mapsui IFeature edited on the map. The Crear methods take X and Y from the feature's current map
 * geometry. They take heights and label texts from the NetTopologySuite geometry kept under a
 * named attribute, and they pass coordinates through Proyeccion between the systems given by
 * Proyeccion.WebMercator and Proyeccion.ProyeccionAlbers. The Actualizar methods instead look up
 * an existing record by the feature's "ID" attribute in ServicioDatosT repositories and rewrite
 * its geometry in memory. Point labels are laid out by CrearEtiquetas and moved again by
 * ActualizarTextos, using the same offsets.
 */
using Mapsui.Providers;
using NetTopologySuite.Geometries;
using System;
using System.Collections.Generic;
using System.Linq;
using GALDANEXCommon;
using RalmeRio;
using MileLio.AutoCAD;
using MileLio.Topografia.Geometrias;
using LiteDB;
using Point = NetTopologySuite.Geometries.Point;
using Polygon = NetTopologySuite.Geometries.Polygon;

namespace TorraRix.Geometrias
{
    /// <summary>
    /// Every member is static and the class holds no fields, so the methods need no setup and can
    /// be called in any order.
    /// </summary>
    public class Crear
    {
        /// <summary>
        /// A null tuple gives null. Posicion keeps the tuple unchanged, while Geometria receives
        /// what ProyeccionPuntoNet returns when given ProyeccionAlbers first and WebMercator
        /// second, the reverse of the order the feature overload uses.
        /// </summary>
        public static Punto CrearPunto(Tuple<double, double, double> Punto, bool Proyectar, ObjectId IdPadre)
        {
            if (Punto != null)
            {
                Point _punto = new Point(Punto.Item1, Punto.Item2, Punto.Item3);
                Punto _puntoresult = new Punto
                {
                    Id = ObjectId.NewObjectId(),
                    IdPadre = IdPadre,
                    Geometria = Proyeccion.ProyeccionPuntoNet(_punto, Proyeccion.ProyeccionAlbers(), Proyeccion.WebMercator()),
                    Posicion = Tuple.Create(_punto.X, _punto.Y, _punto.Z),
                    Proyectar = Proyectar,
                    Etiquetas = new Texto[0],
                    Handle = string.Empty,
                    FechaCreacion = DateTime.Now
                };
                return _puntoresult;
            }
            else
                return null;
        }

        /// <summary>
        /// Places at most three labels one unit off Punto on each axis, each with its own anchor
        /// code; texts past the third are dropped. For Punto (100, 200, 5) and three texts the
        /// positions are (99, 199, 5) with anchor 3, (101, 199, 5) with anchor 1 and (101, 201, 5)
        /// with anchor 7. A null or empty array returns null, not an empty array.
        /// </summary>
        public static Texto[] CrearEtiquetas(string[] Etiquetas, Point Punto, ObjectId IdPadre)
        {
            List<Texto> textos = new List<Texto>();

            if (Etiquetas != null)
            {
                if (Etiquetas.Length > 0)
                {
                    // The checks are cumulative, so a two-text array passes the first two and gets
                    // two labels.
                    if (Etiquetas.Length >= 1)
                        textos.Add(new Texto
                        {
                            Id = ObjectId.NewObjectId(),
                            IdPadre = IdPadre,
                            Contenido = Etiquetas[0],
                            Posicion = Tuple.Create(Punto.X - 1, Punto.Y - 1, Punto.Z),
                            Anclaje = 3,
                            Angulo = 0,
                            FechaCreacion = DateTime.Now
                        });
                    if (Etiquetas.Length >= 2)
                        textos.Add(new Texto
                        {
                            Id = ObjectId.NewObjectId(),
                            IdPadre = IdPadre,
                            Handle = string.Empty,
                            Contenido = Etiquetas[1],
                            Posicion = Tuple.Create(Punto.X + 1, Punto.Y - 1, Punto.Z),
                            Anclaje = 1,
                            Angulo = 0,
                            FechaCreacion = DateTime.Now
                        });
                    if (Etiquetas.Length >= 3)
                        textos.Add(new Texto
                        {
                            Id = ObjectId.NewObjectId(),
                            IdPadre = IdPadre,
                            Handle = string.Empty,
                            Contenido = Etiquetas[2],
                            Anclaje = 7,
                            Angulo = 0,
                            Posicion = Tuple.Create(Punto.X + 1, Punto.Y + 1, Punto.Z),
                            FechaCreacion = DateTime.Now
                        });
                    return textos.ToArray();
                }
                else
                    return null;
            }
            else
                return null;
        }


        /// <summary>
        /// Makes one label placed exactly on Punto with anchor 6. Only string.Empty returns null;
        /// any other value, null included, yields a label.
        /// </summary>
        public static Texto CrearEtiqueta(string Etiqueta, Point Punto, ObjectId IdPadre)
        {
            Texto resulttext = new Texto();
            if(Etiqueta != string.Empty)
            {
                Texto _etiqueta = new Texto
                {
                    Id = ObjectId.NewObjectId(),
                    IdPadre = IdPadre,
                    Contenido = Etiqueta,
                    Anclaje = 6,
                    Angulo = 0,
                    Posicion = Tuple.Create(Punto.X, Punto.Y, Punto.Z),
                    FechaCreacion = DateTime.Now
                };
                resulttext = _etiqueta;
                return resulttext;
            }
            return null;
        }

        /// <summary>
        /// Handles only a Mapsui point geometry; any other geometry, or a null projection result,
        /// ends in null at the bottom. When an NTS Point is stored under "Punto", that attribute
        /// object itself is overwritten with the map X and Y. Its Z is kept, with NaN read as 0,
        /// and its UserData string array supplies the label texts.
        /// </summary>
        public static Punto CrearPunto(IFeature Feature, bool Proyectar, ObjectId IdPadre)
        {
            // Drawn first so the labels built below can take it as their IdPadre and point back to
            // this record.
            ObjectId _objectid = ObjectId.NewObjectId();
            var resultextos = new Texto[0];
            if (Feature.Geometry is Mapsui.Geometries.Point _pu)
            {
                Point _feature = Feature["Punto"] as Point;
                if (_feature != null)
                {
                    _feature.X = _pu.X;
                    _feature.Y = _pu.Y;
                    _feature.Z = double.IsNaN(_feature.Z) ? 0 : _feature.Z;
                    string[] _nuevatabla = _feature.UserData as string[];
                    // ProyeccionA receives WebMercator first and ProyeccionAlbers second; its
                    // tuple becomes Posicion and anchors the labels, while Geometria keeps the WKT
                    // of the unprojected map point.
                    var _puntoresult = Proyeccion.ProyeccionA(_feature, Proyeccion.WebMercator(), Proyeccion.ProyeccionAlbers());
                    if (_puntoresult != null)
                    {
                        var _feature2 = new Point(new CoordinateZ(_puntoresult.Item1, _puntoresult.Item2, _puntoresult.Item3));
                        if (_feature2 != null)
                        {
                            // Without a string array in UserData, Etiquetas stays the empty array
                            // from above; an empty string array instead makes CrearEtiquetas
                            // return null.
                            if (_nuevatabla != null) resultextos = CrearEtiquetas(_nuevatabla, _feature2, _objectid);
                        }
                        Punto _punto = new Punto
                        {
                            Id = _objectid,
                            IdPadre = IdPadre,
                            Geometria = _feature.AsText(),
                            Posicion = _puntoresult,
                            Handle = string.Empty,
                            Etiquetas = resultextos,
                            Proyectar = Proyectar,
                            FechaCreacion = DateTime.Now
                        };
                        return _punto;
                    }
                }
                else
                {
                    _feature = new Point(_pu.X, _pu.Y, 0);
                    var update = Proyeccion.ProyeccionA(_feature, Proyeccion.WebMercator(), Proyeccion.ProyeccionAlbers());
                    if (update != null)
                    {
                        Punto _punto = new Punto
                        {
                            Id = _objectid,
                            IdPadre = IdPadre,
                            Geometria = _feature.AsText(),
                            Posicion = update,
                            Proyectar = Proyectar,
                            Handle = string.Empty,
                            Etiquetas = resultextos,
                            FechaCreacion = DateTime.Now,
                        };
                        return _punto;
                    }
                }
            }
            return null;
        }

        /// <summary>
        /// Takes X and Y from the Mapsui LineString and heights from the NTS LineString under
        /// "Polilinea". Heights are paired by index only when both have the same vertex count, with
        /// NaN read as 0. Stored Z values 10, NaN, 12 with three map vertices give 10, 0, 12; after
        /// a vertex is added, four map vertices give all zeros. A record is always returned, and it
        /// is empty of vertices when the attribute exists but the map geometry is missing.
        /// </summary>
        public static Polilinea CrearPolilinea(IFeature Feature, bool Proyectar, ObjectId IdPadre)
        {
            LineString _polilinea = Feature["Polilinea"] as LineString;
            var _puntosactualizar = Feature.Geometry as Mapsui.Geometries.LineString;
            var _puntos = new List<CoordinateZ>();
            if (_polilinea != null)
            {
                if (_puntosactualizar != null)
                {
                    if (_puntosactualizar.NumPoints > 0)
                    {
                        if (_puntosactualizar.NumPoints == _polilinea.NumPoints)
                        {
                            for (int i = 0; i < _puntosactualizar.NumPoints; i++)
                            {
                                _puntos.Add(new CoordinateZ(_puntosactualizar.Vertices.ElementAt(i).X,
                                                            _puntosactualizar.Vertices.ElementAt(i).Y,
                                                                    double.IsNaN(_polilinea.Coordinates.ElementAt(i).Z) ? 0 : _polilinea.Coordinates.ElementAt(i).Z));
                            }
                        }
                        else
                        {
                            for (int i = 0; i < _puntosactualizar.NumPoints; i++)
                            {
                                _puntos.Add(new CoordinateZ(_puntosactualizar.Vertices.ElementAt(i).X,
                                                              _puntosactualizar.Vertices.ElementAt(i).Y, 0));
                            }
                        }
                    }
                }
            }
            else
            {
                // With no attribute, Feature.Geometry must be a Mapsui LineString, since it is
                // read here with no null check.
                if (_puntosactualizar.NumPoints > 0)
                {
                    for (int i = 0; i < _puntosactualizar.NumPoints; i++)
                    {
                        _puntos.Add(new CoordinateZ(_puntosactualizar.Vertices.ElementAt(i).X,
                                                        _puntosactualizar.Vertices.ElementAt(i).Y, 0));
                    }
                }
            }
            // Geometria is the WKT of the map coordinates, while Vertices is the same list after
            // ProyeccionVertices with WebMercator first and ProyeccionAlbers second.
            Polilinea _polilineadoc = new Polilinea
            {
                Id = ObjectId.NewObjectId(),
                IdPadre = IdPadre,
                Proyectar = Proyectar,
                Geometria = new LineString(_puntos.ToArray()).AsText(),
                Vertices = Proyeccion.ProyeccionVertices(_puntos, Proyeccion.WebMercator(), Proyeccion.ProyeccionAlbers()),
                FechaCreacion = DateTime.Now
            };
            return _polilineadoc;
        }

        /// <summary>
        /// Works like CrearPolilinea on the exterior ring of the map polygon, ignoring its holes.
        /// The ring's count is compared with the stored Polygon's NumPoints, which sums the points
        /// of all its rings, so a stored polygon with holes never matches and every height becomes
        /// 0.
        /// </summary>
        public static Poligono CrearPoligono(IFeature Feature, bool Proyectar, ObjectId IdPadre)
        {
            Polygon _poligono = Feature["Poligono"] as Polygon;
            var _puntosactualizar = Feature.Geometry as Mapsui.Geometries.Polygon;
            var _puntos = new List<CoordinateZ>();
            if (_poligono != null)
            {
                if (_puntosactualizar != null)
                {
                    if (_puntosactualizar.ExteriorRing.NumPoints > 0)
                    {
                        if (_puntosactualizar.ExteriorRing.NumPoints == _poligono.NumPoints)
                        {
                            for (int i = 0; i < _puntosactualizar.ExteriorRing.NumPoints; i++)
                            {
                                _puntos.Add(new CoordinateZ(_puntosactualizar.ExteriorRing.Vertices.ElementAt(i).X,
                                                            _puntosactualizar.ExteriorRing.Vertices.ElementAt(i).Y,
                                                                    double.IsNaN(_poligono.Coordinates.ElementAt(i).Z) ? 0 : _poligono.Coordinates.ElementAt(i).Z));
                            }
                        }
                        else
                        {
                            for (int i = 0; i < _puntosactualizar.ExteriorRing.NumPoints; i++)
                            {
                                _puntos.Add(new CoordinateZ(_puntosactualizar.ExteriorRing.Vertices.ElementAt(i).X,
                                                              _puntosactualizar.ExteriorRing.Vertices.ElementAt(i).Y, 0));
                            }
                        }
                    }
                }
            }
            else
            {
                if (_puntosactualizar.ExteriorRing.NumPoints > 0)
                {
                    for (int i = 0; i < _puntosactualizar.ExteriorRing.NumPoints; i++)
                    {
                        _puntos.Add(new CoordinateZ(_puntosactualizar.ExteriorRing.Vertices.ElementAt(i).X,
                                                        _puntosactualizar.ExteriorRing.Vertices.ElementAt(i).Y, 0));
                    }
                }
            }
            // NetTopologySuite's LinearRing requires a closed ring of at least four points (or
            // none), so the map ring must already repeat its first vertex at the end.
            Poligono _poligonodoc = new Poligono
            {
                Id = ObjectId.NewObjectId(),
                IdPadre = IdPadre,
                Handle = string.Empty,
                Proyectar = Proyectar,
                Geometria = new Polygon(new LinearRing(_puntos.ToArray())).AsText(),
                Vertices = Proyeccion.ProyeccionVertices(_puntos, Proyeccion.WebMercator(), Proyeccion.ProyeccionAlbers()),
                FechaCreacion = DateTime.Now
            };
            return _poligonodoc;
        }

        /// <summary>
        /// The record is found through the ObjectId under "ID" in SD.RepositorioPunto. Only its X
        /// and Y change, taken straight from the map without projection; its height is kept and its
        /// labels follow. It is changed in memory and returned, with no repository write here. A
        /// missing id or an unknown record gives a new Punto at the map position with Z 0 and no
        /// labels; a non-point geometry gives null.
        /// </summary>
        public static Punto ActualizarPunto(IFeature Feature, ServicioDatosT SD, bool Proyectar, ObjectId IdPadre)
        {
            var punto = Feature.Geometry as Mapsui.Geometries.Point;
            var id = Feature["ID"] as ObjectId;
            if (punto != null)
            {
                if (id != null)
                {
                    var busqueda = SD.RepositorioPunto.EncontrarPorId(id);
                    if (busqueda != null)
                    {
                        // Stored Posicion (1000, 2000, 55) and map point (1010, 2005) give
                        // Posicion (1010, 2005, 55), and the first label moves to (1009, 2004,
                        // 55).
                        var resultado = new Point(new CoordinateZ(punto.X, punto.Y, busqueda.Posicion.Item3));
                        if (resultado != null)
                        {
                            busqueda.Geometria = resultado.AsText();
                            busqueda.Posicion = Tuple.Create(resultado.X, resultado.Y, busqueda.Posicion.Item3);
                            // An empty stored label array comes back from ActualizarTextos as
                            // null.
                            busqueda.Etiquetas = ActualizarTextos(busqueda.Etiquetas, busqueda.Posicion);
                            return busqueda;
                        }
                        else
                            return null;
                    }
                    else
                        return new Punto
                        {
                            Id = ObjectId.NewObjectId(),
                            IdPadre = IdPadre,
                            Geometria = new Point(new CoordinateZ(punto.X, punto.Y,0)).AsText(),
                            Posicion = Tuple.Create(punto.X, punto.Y, (double)0),
                            Handle = string.Empty,
                            Etiquetas = new Texto[0],
                            Proyectar = Proyectar,
                            FechaCreacion = DateTime.Now
                        };
                }
                else
                    return new Punto
                    {
                        Id = ObjectId.NewObjectId(),
                        IdPadre = IdPadre,
                        Geometria = new Point(new CoordinateZ(punto.X, punto.Y, 0)).AsText(),
                        Posicion = Tuple.Create(punto.X, punto.Y, (double)0),
                        Handle = string.Empty,
                        Etiquetas = new Texto[0],
                        Proyectar = Proyectar,
                        FechaCreacion = DateTime.Now
                    };
            }
            else
                return null;
        }

        /// <summary>
        /// Re-applies CrearEtiquetas' offsets to existing labels around Posicion, changing each
        /// Texto's Posicion in place while content, anchor and id stay as they are. Only the first
        /// three are moved and returned. Null or empty input returns null.
        /// </summary>
        private static Texto[] ActualizarTextos(Texto[] Etiquetas, Tuple<double, double, double> Posicion)
        {
            List<Texto> textos = new List<Texto>();

            if (Etiquetas != null)
            {
                if (Etiquetas.Length > 0)
                {
                    if (Etiquetas.Length >= 1)
                    {
                        Etiquetas[0].Posicion = Tuple.Create(Posicion.Item1 - 1, Posicion.Item2 - 1, Posicion.Item3);
                        textos.Add(Etiquetas[0]);
                    }
                    if (Etiquetas.Length >= 2)
                    {
                        Etiquetas[1].Posicion = Tuple.Create(Posicion.Item1 + 1, Posicion.Item2 - 1, Posicion.Item3);
                        textos.Add(Etiquetas[1]);
                    }

                    if (Etiquetas.Length >= 3)
                    {
                        Etiquetas[2].Posicion = Tuple.Create(Posicion.Item1 + 1, Posicion.Item2 + 1, Posicion.Item3);
                        textos.Add(Etiquetas[2]);
                    }
                    return textos.ToArray();
                }
                else
                    return null;
            }
            else
                return null;
        }

        /// <summary>
        /// The record comes from SD.RepositorioPolilineaGeografica by "ID", and it is returned
        /// whether or not it changed. NetTopologySuite CompareTo orders geometries coordinate by
        /// coordinate and gives 0 only on a match, so the record is rewritten only when the line
        /// moved. Unlike ActualizarPunto, an id with no record gives null; with no id a new
        /// Polilinea is built from the map coordinates with Z 0.
        /// </summary>
        public static Polilinea ActualizarPolilinea(IFeature Feature, ServicioDatosT SD, bool Proyectar, ObjectId IdPadre)
        {
            var polilinea = Feature.Geometry as Mapsui.Geometries.LineString;
            var id = Feature["ID"] as ObjectId;
            if (polilinea != null)
            {
                if (id != null)
                {
                    var busqueda = SD.RepositorioPolilineaGeografica.EncontrarPorId(id);
                    if (busqueda != null)
                    {
                        // Built from X and Y only; NetTopologySuite coordinate comparison also
                        // looks at X and Y alone, so heights never count as a change.
                        var resultado = new LineString(polilinea.Vertices.Select(x => new Coordinate(x.X, x.Y)).ToArray());
                        var actualizar = Conversion.RecuperarPolilineaFromWKT(busqueda.Geometria);
                        if (resultado.CompareTo(actualizar) != 0)
                        {
                            busqueda.Geometria = resultado.AsText();
                            // Vertices become the raw map coordinates with Z 0, not passed through
                            // Proyeccion as in CrearPolilinea. Dibujar.EliminarDibujoPolilinea
                            // receives the record only in this changed branch.
                            busqueda.Vertices = polilinea.Vertices.Select(x => Tuple.Create(x.X, x.Y, (double)0)).ToArray();
                            Dibujar.EliminarDibujoPolilinea(busqueda);
                            return busqueda;
                        }
                        else
                            return busqueda;
                    }
                }
                else
                    return new Polilinea
                    {
                        Id = ObjectId.NewObjectId(),
                        IdPadre = IdPadre,
                        Handle = string.Empty,
                        Proyectar = Proyectar,
                        Geometria = new LineString(polilinea.Vertices.Select(x => new Coordinate(x.X, x.Y)).ToArray()).AsText(),
                        Vertices = polilinea.Vertices.Select(x => Tuple.Create(x.X, x.Y, (double)0)).ToArray(),
                        FechaCreacion = DateTime.Now
                    };
            }
            // Reached when the geometry is not a LineString or the id matches no stored record.
            return null;
        }

        /// <summary>
        /// Follows ActualizarPolilinea for the exterior ring of a Mapsui polygon, using
        /// SD.RepositorioPoligonoGeografico. Dibujar.EliminarDibujoPoligono is called only when the
        /// ring differs from the stored WKT. Holes are ignored, and the same LinearRing closure
        /// rule applies.
        /// </summary>
        public static Poligono ActualizarPoligono(IFeature Feature, ServicioDatosT SD, bool Proyectar, ObjectId IdPadre)
        {
            var poligono = Feature.Geometry as Mapsui.Geometries.Polygon;
            var id = Feature["ID"] as ObjectId;
            if (poligono != null)
            {
                if (id != null)
                {
                    var busqueda = SD.RepositorioPoligonoGeografico.EncontrarPorId(id);
                    if (busqueda != null)
                    {
                        var resultado = new Polygon(new LinearRing(poligono.ExteriorRing.Vertices.Select(x => new Coordinate(x.X, x.Y)).ToArray()));
                        var actualizar = Conversion.RecuperarPoligonoFromWKT(busqueda.Geometria);
                        if (resultado.CompareTo(actualizar) != 0)
                        {
                            busqueda.Geometria = resultado.AsText();
                            busqueda.Vertices = poligono.ExteriorRing.Vertices.Select(x => Tuple.Create(x.X, x.Y, (double)0)).ToArray();
                            Dibujar.EliminarDibujoPoligono(busqueda);
                            return busqueda;
                        }
                        else
                            return busqueda;
                    }
                }
                else
                    return new Poligono
                    {
                        Id = ObjectId.NewObjectId(),
                        IdPadre = IdPadre,
                        Handle = string.Empty,
                        Proyectar = Proyectar,
                        Geometria = new Polygon(new LinearRing(poligono.ExteriorRing.Vertices.Select(x => new Coordinate(x.X, x.Y)).ToArray())).AsText(),
                        Vertices = poligono.ExteriorRing.Vertices.Select(x => Tuple.Create(x.X, x.Y, (double)0)).ToArray(),
                        FechaCreacion = DateTime.Now
                    };
            }
            // Reached when the geometry is not a polygon or the id matches no stored record.
            return null;
        }
    }
}
