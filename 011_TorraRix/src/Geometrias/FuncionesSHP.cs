/*
 * Reads a shapefile with NetTopologySuite and returns its geometries as Mapsui features. The
 * features come out in this order: polygons, then lines, then points, each optionally projected
 * from Origen to Destino by Conversion. Geometries that fail to convert are dropped.
 */
using Mapsui.Providers;
using NetTopologySuite.Geometries;
using NetTopologySuite.Geometries.Utilities;
using NetTopologySuite.IO;
using ProjNet.CoordinateSystems;
using System;
using System.Collections.Generic;
using System.IO;


namespace TorraRix.Geometrias
{
    public class FuncionesSHP
    {
        public static List<Feature> LeerGeometriasSHP(string path, bool Proyectar, CoordinateSystem Origen, CoordinateSystem Destino)
        {

            List<Feature> Features = new List<Feature>();   
            // Col starts empty, so a path without a ".shp" or ".SHP" extension gives an empty
            // result rather than an error.
            GeometryCollection Col = GeometryCollection.Empty;
            string extension = Path.GetExtension(path);

            if(string.Equals(extension, ".shp") || string.Equals(extension, ".SHP"))
            {
                Col = ReadShape(path);
            }

            if(Col != null)
            {
                // The extracters pull component geometries out of multi-geometries and nested
                // collections, so a MultiPolygon adds one feature per polygon.
                foreach (Geometry Pol in PolygonExtracter.GetPolygons(Col))
                {
                    Feature f = Conversion.GuardarPoligonoFeature(Pol as Polygon, Proyectar, Origen, Destino);
                    if (f != null) Features.Add(f);
                }

                foreach (Geometry Line in LineStringExtracter.GetLines(Col))
                {
                    Feature f = Conversion.GuardarPolilineaFeature(Line as LineString, Proyectar, Origen, Destino);
                    if (f != null) Features.Add(f);
                }

                foreach (Geometry Pt in PointExtracter.GetPoints(Col))
                {
                    NetTopologySuite.Geometries.Point Punto = Pt as NetTopologySuite.Geometries.Point;
                    Feature f = Conversion.GuardarPuntoFeature(Punto, Proyectar, Origen, Destino);
                    if (f != null) Features.Add(f);
                }

            }
          


            return Features;

        }


        private static GeometryCollection ReadShape(string shapepath)
        {
            ShapefileReader reader;

            // A missing file raises ArgumentException, and this is not caught here, so it reaches
            // the caller of LeerGeometriasSHP.
            if (!File.Exists(shapepath))
                throw new ArgumentException("El archivo " + shapepath + " no fue encontrado!");

            reader = new ShapefileReader(shapepath);

            GeometryCollection geometryCollection = reader.ReadAll();
            
            
            return geometryCollection;
        }
    }
}
