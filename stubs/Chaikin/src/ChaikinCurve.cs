// Stand-in for SBRL.Rendering.Chaikin (not served by any registry here): Chaikin's corner-cutting smoothing of an open line.
using System.Collections.Generic;
using System.Drawing;

namespace SBRL.Rendering.Chaikin
{
    public class ChaikinCurve
    {
        private readonly List<PointF> puntos = new List<PointF>();

        /// <summary>Number of smoothing passes.</summary>
        public int Order { get; set; } = 1;

        public List<PointF> RenderedPoints { get; private set; } = new List<PointF>();

        public void Add(List<PointF> points) => puntos.AddRange(points);

        /// <summary>
        /// Each pass keeps the ends and replaces every segment by the two points at a quarter and
        /// three quarters of its length.
        /// </summary>
        public void Render()
        {
            var actual = new List<PointF>(puntos);
            for (int n = 0; n < Order && actual.Count > 2; n++)
            {
                var siguiente = new List<PointF> { actual[0] };
                for (int i = 0; i < actual.Count - 1; i++)
                {
                    PointF a = actual[i], b = actual[i + 1];
                    siguiente.Add(new PointF(0.75f * a.X + 0.25f * b.X, 0.75f * a.Y + 0.25f * b.Y));
                    siguiente.Add(new PointF(0.25f * a.X + 0.75f * b.X, 0.25f * a.Y + 0.75f * b.Y));
                }
                siguiente.Add(actual[actual.Count - 1]);
                actual = siguiente;
            }
            RenderedPoints = actual;
        }
    }
}
