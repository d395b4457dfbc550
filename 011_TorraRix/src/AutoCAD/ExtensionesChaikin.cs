using System.Linq;
using NetTopologySuite.Geometries;
using SBRL.Rendering.Chaikin;

namespace TorraRix.AutoCAD
{
    public static class ExtensionesChaikin
    {
        /// <summary>The smoothed points of the curve as coordinates at height Z.</summary>
        public static Coordinate[] ListaCoordenadas(this ChaikinCurve Curva, double Z) => Curva.RenderedPoints.Select(p => (Coordinate)new CoordinateZ(p.X, p.Y, Z)).ToArray();
    }
}
