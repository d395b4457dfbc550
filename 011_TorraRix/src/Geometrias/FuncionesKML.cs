/*
 * Reads a KML or KMZ file and returns its point, line and polygon geometries as Mapsui features.
 * If the file is a KMZ, the KML text is first taken from the archive; otherwise the file is parsed
 * directly as KML. Every placemark at any depth is visited, and its points, line strings and
 * polygons are passed through Conversion. Conversion can optionally project each one from Origen
 * to Destino. Features that fail to convert are left out, and a document whose root is not a Kml
 * element yields an empty list.
 */
using GALDANEXCommon;
using Mapsui.Providers;
using ProjNet.CoordinateSystems;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using SharpKml.Base;
using SharpKml.Dom;
using SharpKml.Engine;
using MileLio.Topografia.Geometrias;
using Feature = Mapsui.Providers.Feature;




namespace TorraRix.Geometrias
{
    public class FuncionesKML
    {
        public static List<Feature> LeerGeometriasKML(string path, bool Proyectar, CoordinateSystem Origen, CoordinateSystem Destino)
        {
           


            string doc = "";
            string extension = Path.GetExtension(path);

            List<Feature> Features = new List<Feature>();





            using (var reader = new StreamReader(path))
            {


                // The KMZ check matches only the exact extensions ".kmz" and ".KMZ"; a name such
                // as "x.Kmz" is parsed as plain KML.
                if (string.Equals(extension, ".kmz") || string.Equals(extension, ".KMZ"))
                {
                    // The archive is opened on the reader's underlying stream, and doc receives
                    // the KML text extracted from it.
                    var kmz = KmzFile.Open(reader.BaseStream);
                    doc = kmz.ReadKml();
                }

                var parser = new Parser();

                // A non-empty doc means the text came from a KMZ; otherwise the reader itself is
                // parsed as KML.
                if (doc != "")
                {
                    parser.ParseString(doc, false);
                }
                else
                {
                    parser.Parse(reader, false);
                }

                if (parser.Root is Kml kml)
                {
                    
                    // Flatten walks all descendants, so placemarks nested inside folders or
                    // documents are included.
                    var placemarks = kml.Flatten().OfType<Placemark>();

                    foreach (var placemark in placemarks)
                    {
                        

                        // Flattening each placemark also finds geometries held inside a
                        // MultipleGeometry, so one placemark can yield several features.
                        var pt = placemark.Flatten().OfType<SharpKml.Dom.Point>();

                        var ls = placemark.Flatten().OfType<SharpKml.Dom.LineString>();

                        var py = placemark.Flatten().OfType<SharpKml.Dom.Polygon>();


                        // Points carry the placemark name plus the description text when a
                        // description exists, otherwise the name alone.
                        if (placemark.Description != null)
                        {
                            foreach (SharpKml.Dom.Point Pt in pt)
                            {
                                Feature f = Conversion.GuardarPuntoFeature(Conversion.PointKMLToPointNet(Pt, new string[] {placemark.Name, placemark.Description.Text}), Proyectar, Origen, Destino);
                                if (f != null) Features.Add(f);
                            }
                        }
                        else
                        {
                            foreach (SharpKml.Dom.Point Pt in pt)
                            {
                                Feature f = Conversion.GuardarPuntoFeature(Conversion.PointKMLToPointNet(Pt, new string[] { placemark.Name }), Proyectar, Origen, Destino);
                                if (f != null) Features.Add(f);
                            }
                        }

                        
                            // Lines and polygons are converted without any placemark attributes.
                            foreach (SharpKml.Dom.LineString Ls in ls)
                            {
                                Feature f = Conversion.GuardarPolilineaFeature(Conversion.LineStringKMLToLineStringNet(Ls), Proyectar, Origen, Destino);
                                if (f != null) Features.Add(f);
                            }
                        

                        
                            foreach (SharpKml.Dom.Polygon Py in py)
                            {
                                Feature f = Conversion.GuardarPoligonoFeature(Conversion.PolygonKMLToPolygonNet(Py), Proyectar, Origen, Destino);
                                if (f != null) Features.Add(f);
                            }
                        
                    }
                    

                    return Features; 
                }
                else
                {
                    return Features;
                }

            }
           

        }
    }
}
