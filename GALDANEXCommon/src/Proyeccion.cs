using System;
using System.Collections.Generic;
using System.Linq;
using NetTopologySuite.Geometries;
using ProjNet.CoordinateSystems;
using ProjNet.CoordinateSystems.Transformations;

namespace GALDANEXCommon
{
    /// <summary>
    /// Coordinate systems of the program (the web map's Web Mercator, geographic WGS 84 and the
    /// Albers grid of the drawings) and the conversion of points and geometries between them.
    /// The list and point conversions give null when the transformation fails; a null system
    /// leaves the coordinates as they are.
    /// </summary>
    public static class Proyeccion
    {
        public static CoordinateSystem WebMercator() => ProjectedCoordinateSystem.WebMercator;

        public static CoordinateSystem WGS_1984() => GeographicCoordinateSystem.WGS84;

        /// <summary>Albers equal-area grid for Mexico on WGS 84, in metres.</summary>
        public static CoordinateSystem ProyeccionAlbers()
        {
            var Fabrica = new CoordinateSystemFactory();
            var Parametros = new List<ProjectionParameter>
            {
                new ProjectionParameter("central_meridian", -102d),
                new ProjectionParameter("latitude_of_center", 12d),
                new ProjectionParameter("standard_parallel_1", 17.5111274),
                new ProjectionParameter("standard_parallel_2", 29.816916),
                new ProjectionParameter("false_easting", 2500000.0d),
                new ProjectionParameter("false_northing", 0d)
            };
            var Proyeccion = Fabrica.CreateProjection("Albers", "Albers", Parametros);
            return Fabrica.CreateProjectedCoordinateSystem("Albers", GeographicCoordinateSystem.WGS84, Proyeccion, LinearUnit.Metre,
                new AxisInfo("East", AxisOrientationEnum.East), new AxisInfo("North", AxisOrientationEnum.North));
        }

        /// <summary>
        /// The coordinate system written in the shapefile's .prj file (beside it, same name), or
        /// null when there is none or it cannot be read.
        /// </summary>
        public static CoordinateSystem ObtenerProjeccionSHP(string Archivo)
        {
            try
            {
                return new CoordinateSystemFactory().CreateFromWkt(System.IO.File.ReadAllText(System.IO.Path.ChangeExtension(Archivo, ".prj")));
            }
            catch (Exception)
            {
                return null;
            }
        }

        private static Func<double, double, double, Tuple<double, double, double>> Transformacion(CoordinateSystem Origen, CoordinateSystem Destino)
        {
            if (Origen == null || Destino == null) return Tuple.Create;
            var T = new CoordinateTransformationFactory().CreateFromCoordinateSystems(Origen, Destino).MathTransform;
            return (x, y, z) =>
            {
                double[] r = T.Transform(new[] { x, y });
                return Tuple.Create(r[0], r[1], double.IsNaN(z) ? 0 : z);
            };
        }

        /// <summary>The coordinates converted one by one, or null when any of them fails.</summary>
        public static List<Tuple<double, double, double>> ProyeccionGeometria(Coordinate[] Coordenadas, CoordinateSystem Origen, CoordinateSystem Destino)
        {
            try
            {
                var T = Transformacion(Origen, Destino);
                return Coordenadas.Select(c => T(c.X, c.Y, c.Z)).ToList();
            }
            catch (Exception)
            {
                return null;
            }
        }

        public static Tuple<double, double, double> ProyeccionA(Point Punto, CoordinateSystem Origen, CoordinateSystem Destino) => ProyeccionGeometria(Punto.Coordinates, Origen, Destino)?.FirstOrDefault();

        public static List<(double, double, double)> ProyeccionLista(IEnumerable<(double, double, double)> Puntos, CoordinateSystem Origen, CoordinateSystem Destino) =>
            ProyeccionGeometria(Puntos.Select(p => new CoordinateZ(p.Item1, p.Item2, p.Item3)).ToArray(), Origen, Destino)?.Select(t => (t.Item1, t.Item2, t.Item3)).ToList();

        public static Tuple<double, double, double>[] ProyeccionVertices(IEnumerable<Coordinate> Puntos, CoordinateSystem Origen, CoordinateSystem Destino) => ProyeccionGeometria(Puntos.ToArray(), Origen, Destino)?.ToArray();

        private static Coordinate[] Coordenadas(Coordinate[] Coordenadas, CoordinateSystem Origen, CoordinateSystem Destino) =>
            ProyeccionGeometria(Coordenadas, Origen, Destino).Select(t => new CoordinateZ(t.Item1, t.Item2, t.Item3)).ToArray();

        /// <summary>The point converted, as WKT text.</summary>
        public static string ProyeccionPuntoNet(Point Punto, CoordinateSystem Origen, CoordinateSystem Destino) => new Point(Coordenadas(Punto.Coordinates, Origen, Destino)[0]).AsText();

        /// <summary>The line converted, as WKT text.</summary>
        public static string ProyeccionLineString(LineString Linea, CoordinateSystem Origen, CoordinateSystem Destino) => new LineString(Coordenadas(Linea.Coordinates, Origen, Destino)).AsText();

        /// <summary>The polygon's outer ring converted, as WKT text.</summary>
        public static string ProyeccionPolygon(Polygon Poligono, CoordinateSystem Origen, CoordinateSystem Destino) => new Polygon(new LinearRing(Coordenadas(Poligono.ExteriorRing.Coordinates, Origen, Destino))).AsText();

        /// <summary>The line's vertices, converted when Proyectar is set.</summary>
        public static Tuple<double, double, double>[] ProyeccionLineString(LineString Linea, bool Proyectar, CoordinateSystem Origen, CoordinateSystem Destino) =>
            ProyeccionVertices(Linea.Coordinates, Proyectar ? Origen : null, Destino);

        /// <summary>The vertices of the polygon's outer ring, converted when Proyectar is set.</summary>
        public static Tuple<double, double, double>[] ProyeccionPolygon(Polygon Poligono, bool Proyectar, CoordinateSystem Origen, CoordinateSystem Destino) =>
            ProyeccionVertices(Poligono.ExteriorRing.Coordinates, Proyectar ? Origen : null, Destino);
    }
}
