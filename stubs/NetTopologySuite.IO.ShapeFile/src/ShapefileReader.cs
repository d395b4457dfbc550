// Stand-in for NetTopologySuite.IO.ShapeFile (not served by any registry here): the shapefile reader, handed on to NetTopologySuite.IO.Esri.Shapefile.
using NetTopologySuite.Geometries;

namespace NetTopologySuite.IO
{
    public class ShapefileReader
    {
        private readonly string archivo;

        public ShapefileReader(string filename) { archivo = filename; }

        /// <summary>All the shapes of the file in one collection.</summary>
        public GeometryCollection ReadAll() => new GeometryCollection(Esri.Shapefile.ReadAllGeometries(archivo));
    }
}
