/*
 * Writes lists of topographic points, polylines and polygons to a user-chosen file, either as
 * plain text with one WKT geometry per line (CrearCSV) or as a KML document (CrearKML). Both
 * methods follow the same path: show a save dialog, parse each element's stored WKT with
 * Conversion, pass its coordinates to GALDANEXCommon.Proyeccion with WebMercator() then
 * WGS_1984(), and write the result. Any element whose text is null or empty, fails to parse or
 * fails to project is skipped silently. Both return false only when the dialog is not confirmed,
 * and true otherwise, even if nothing was written.
 */
using NetTopologySuite.Geometries;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace TorraRix
{

    public class Archivo
    {

        /// <summary>
        /// Despite the CSV name, the output has no columns: each non-empty list gets a "#Puntos",
        /// "#Polilineas" or "#Poligonos" header line, followed by one WKT line per element that
        /// converted. A list with no elements gets no header at all.
        /// </summary>
        public static bool CrearCSV(string NombreSuperficie, List<MileLio.Topografia.Geometrias.Punto> Puntos, List<MileLio.Topografia.Geometrias.Polilinea> Polilineas, List<MileLio.Topografia.Geometrias.Poligono> Poligonos)
        {
            System.Windows.Forms.SaveFileDialog saveFileDialog = new System.Windows.Forms.SaveFileDialog();
            // The dialog starts in the user's Personal folder, and the suggested file name is the
            // surface name.
            saveFileDialog.InitialDirectory = System.Environment.GetFolderPath(System.Environment.SpecialFolder.Personal);
            saveFileDialog.Filter = "Archivos CSV (.csv)|*.csv|Todos los archivos (*.*)|*.*";
            saveFileDialog.Title = "Guardar geometrias CSV";
            saveFileDialog.FileName = NombreSuperficie;
            if (saveFileDialog.ShowDialog() == System.Windows.Forms.DialogResult.OK)
            {
                // The file is only created after the user confirms. A cancelled dialog returns
                // false without touching the disk.
                StreamWriter sw = new StreamWriter(saveFileDialog.FileName);
                if (Puntos.Count() > 0)
                {
                    sw.WriteLine("#Puntos");
                    foreach (MileLio.Topografia.Geometrias.Punto punto in Puntos)
                    {
                        if (punto.Geometria != null && punto.Geometria != string.Empty)
                        {
                            // The parsed point and the projection result are each checked for
                            // null, so a bad entry drops only its own line.
                            Point g_Point = Conversion.RecuperarPuntoFromWKT(punto.Geometria);
                            if(g_Point != null)
                            {
                                var p_Punto = GALDANEXCommon.Proyeccion.ProyeccionA(g_Point, GALDANEXCommon.Proyeccion.WebMercator(), GALDANEXCommon.Proyeccion.WGS_1984());
                                if(p_Punto != null)
                                {
                                    // The projected tuple maps directly to X, Y, Z. For example,
                                    // (-3.7, 40.4, 650) becomes a point with X = -3.7, Y = 40.4
                                    // and Z = 650 before AsText renders it as WKT.
                                    sw.WriteLine(new Point(new CoordinateZ(p_Punto.Item1, p_Punto.Item2, p_Punto.Item3)).AsText());
                                }
                            }
                        }
                    }
                }
                if (Polilineas.Count() > 0)
                {
                    sw.WriteLine("#Polilineas");
                    foreach (MileLio.Topografia.Geometrias.Polilinea polilinea in Polilineas)
                    {
                        if (polilinea.Geometria != null && polilinea.Geometria != string.Empty)
                        {
                            LineString g_Linea = Conversion.RecuperarPolilineaFromWKT(polilinea.Geometria);
                            if (g_Linea != null)
                            {
                                // ProyeccionGeometria takes the whole coordinate array and returns
                                // a sequence of tuples. These are rebuilt in order as a new
                                // LineString.
                                var p_Linea = GALDANEXCommon.Proyeccion.ProyeccionGeometria(g_Linea.Coordinates, GALDANEXCommon.Proyeccion.WebMercator(), GALDANEXCommon.Proyeccion.WGS_1984());
                                if (p_Linea != null)
                                {
                                    sw.WriteLine(new LineString(p_Linea.Select(x => new CoordinateZ(x.Item1, x.Item2, x.Item3)).ToArray()).AsText());
                                }
                            }
                        }
                    }
                }
                if (Poligonos.Count() > 0)
                {
                    sw.WriteLine("#Poligonos");
                    foreach (MileLio.Topografia.Geometrias.Poligono poligono in Poligonos)
                    {
                        if (poligono.Geometria != null && poligono.Geometria != string.Empty)
                        {
                            Polygon g_Poligono = Conversion.RecuperarPoligonoFromWKT(poligono.Geometria);
                            if (g_Poligono != null)
                            {
                                // Every coordinate the polygon exposes is projected as a single
                                // sequence.
                                var p_Poligono = GALDANEXCommon.Proyeccion.ProyeccionGeometria(g_Poligono.Coordinates, GALDANEXCommon.Proyeccion.WebMercator(), GALDANEXCommon.Proyeccion.WGS_1984());
                                if (p_Poligono != null)
                                {
                                    // That sequence becomes the only ring of the new polygon.
                                    // NetTopologySuite requires a LinearRing's first and last
                                    // coordinates to match, so the projected sequence must still
                                    // be closed.
                                    sw.WriteLine(new Polygon(new LinearRing(p_Poligono.Select(x => new CoordinateZ(x.Item1, x.Item2, x.Item3)).ToArray())).AsText());
                                }
                            }
                        }
                    }
                }
                // Closing flushes the buffered writer. Nothing written before this point is
                // guaranteed to be on disk.
                sw.Close();
                return true;
            }
            return false;
        }

        /// <summary>
        /// Builds one KML folder named after the surface and adds a placemark for each element that
        /// converts, in the order points, polylines, polygons. Only points carry a name. Polylines
        /// and polygons are written as unnamed placemarks.
        /// </summary>
        public static bool CrearKML(string NombreSuperficie, List<MileLio.Topografia.Geometrias.Punto> Puntos, List<MileLio.Topografia.Geometrias.Polilinea> Polilineas, List<MileLio.Topografia.Geometrias.Poligono> Poligonos)
        {
            System.Windows.Forms.SaveFileDialog saveFileDialog = new System.Windows.Forms.SaveFileDialog();
            string stEtiqueta = string.Empty;
            SharpKml.Base.Serializer serializer = new SharpKml.Base.Serializer();
            SharpKml.Dom.Kml kml = new SharpKml.Dom.Kml();
            SharpKml.Dom.Folder folder = new SharpKml.Dom.Folder();
            // placemark is reused: each loop iteration assigns a fresh Placemark before adding it
            // to the folder.
            SharpKml.Dom.Placemark placemark;
            string stNombre = string.Empty;
            saveFileDialog.InitialDirectory = System.Environment.GetFolderPath(System.Environment.SpecialFolder.Personal);
            saveFileDialog.Filter = "Archivos KML (.kml)|*.kml|Todos los archivos (*.*)|*.*";
            saveFileDialog.Title = "Guardar geometrias KML";
            saveFileDialog.FileName = NombreSuperficie;
            if (saveFileDialog.ShowDialog() == System.Windows.Forms.DialogResult.OK)
            {
                // The StreamWriter is used only for its underlying stream. KmlFile.Save writes the
                // serialized document to BaseStream directly.
                StreamWriter stream = new StreamWriter(saveFileDialog.FileName);
                // This registers the "gx" prefix for the Google KML extension namespace on the
                // root element.
                kml.AddNamespacePrefix("gx", "http://www.google.com/kml/ext/2.2");
                folder.Name = NombreSuperficie;
                if (Puntos.Count() > 0)
                {
                    foreach (MileLio.Topografia.Geometrias.Punto punto in Puntos)
                    {
                        if (punto.Geometria != null && punto.Geometria != string.Empty)
                        {
                            Point g_Punto = Conversion.RecuperarPuntoFromWKT(punto.Geometria);
                            if (g_Punto != null)
                            {
                                var p_Punto = GALDANEXCommon.Proyeccion.ProyeccionA(g_Punto, GALDANEXCommon.Proyeccion.WebMercator(), GALDANEXCommon.Proyeccion.WGS_1984());
                                if (p_Punto != null)
                                {
                                    // The name is taken only from the first label and only when
                                    // that label has non-empty content. Otherwise stNombre stays
                                    // empty.
                                    stNombre = string.Empty;
                                    if(punto.Etiquetas != null && punto.Etiquetas.Length > 0) { if(punto.Etiquetas[0] != null) { if(punto.Etiquetas[0].Contenido != string.Empty) { stNombre = punto.Etiquetas[0].Contenido; } } }
                                    // SharpKml's Vector constructor takes latitude first, so the
                                    // tuple's first two items are swapped. Tuple (-3.7, 40.4, 650)
                                    // becomes latitude 40.4, longitude -3.7, altitude 650. Extrude
                                    // with Absolute altitude draws the point at that height above
                                    // sea level, with a line down to the ground.
                                    placemark = new SharpKml.Dom.Placemark { Name = stNombre, Geometry = new SharpKml.Dom.Point { Extrude = true, AltitudeMode = SharpKml.Dom.AltitudeMode.Absolute, Coordinate = new SharpKml.Base.Vector(p_Punto.Item2, p_Punto.Item1, p_Punto.Item3) } };
                                    folder.AddFeature(placemark);
                                }
                            }
                        }
                    }
                }
                if (Polilineas.Count() > 0)
                {
                    foreach (MileLio.Topografia.Geometrias.Polilinea polilinea in Polilineas)
                    {
                        if (polilinea.Geometria != null && polilinea.Geometria != string.Empty)
                        {
                            LineString g_Linea = Conversion.RecuperarPolilineaFromWKT(polilinea.Geometria);
                            if (g_Linea != null)
                            {
                                var p_Linea = GALDANEXCommon.Proyeccion.ProyeccionGeometria(g_Linea.Coordinates, GALDANEXCommon.Proyeccion.WebMercator(), GALDANEXCommon.Proyeccion.WGS_1984());
                                if (p_Linea != null)
                                {
                                    placemark = new SharpKml.Dom.Placemark
                                    {
                                        Geometry = new SharpKml.Dom.LineString
                                        {
                                            Coordinates = new SharpKml.Dom.CoordinateCollection(p_Linea.Select(x => new SharpKml.Base.Vector(x.Item2, x.Item1, x.Item3)))
                                        }
                                    };
                                    folder.AddFeature(placemark);
                                }
                            }
                        }
                    }
                }
                if (Poligonos.Count() > 0)
                {
                    foreach (MileLio.Topografia.Geometrias.Poligono poligono in Poligonos)
                    {
                        if (poligono.Geometria != null && poligono.Geometria != string.Empty)
                        {
                            Polygon g_Poligono = Conversion.RecuperarPoligonoFromWKT(poligono.Geometria);
                            if (g_Poligono != null)
                            {
                                var p_Poligono = GALDANEXCommon.Proyeccion.ProyeccionGeometria(g_Poligono.Coordinates, GALDANEXCommon.Proyeccion.WebMercator(), GALDANEXCommon.Proyeccion.WGS_1984());
                                if (p_Poligono != null)
                                {
                                    // All projected coordinates form the outer boundary only. No
                                    // inner boundaries are produced.
                                    placemark = new SharpKml.Dom.Placemark
                                    {
                                        Geometry = new SharpKml.Dom.Polygon
                                        {
                                            OuterBoundary = new SharpKml.Dom.OuterBoundary
                                            {
                                                LinearRing = new SharpKml.Dom.LinearRing
                                                {
                                                    Coordinates = new SharpKml.Dom.CoordinateCollection(p_Poligono.Select(x => new SharpKml.Base.Vector(x.Item2, x.Item1, x.Item3)))
                                                }
                                            }
                                        }
                                    };
                                    folder.AddFeature(placemark);
                                }
                            }
                        }
                    }
                }
                // The folder becomes the document's single root feature, so all placemarks end up
                // nested under the surface name.
                kml.Feature = folder;
                SharpKml.Engine.KmlFile kmlfile = SharpKml.Engine.KmlFile.Create(kml, false);
                // Serialization happens only here, after every placemark has been added.
                // Placemarks added after Save would not appear in the file.
                kmlfile.Save(stream.BaseStream);
                // Closing the writer also closes the underlying stream that Save wrote to.
                stream.Close();
                return true;
            }
            return false;
        }

    }

}
