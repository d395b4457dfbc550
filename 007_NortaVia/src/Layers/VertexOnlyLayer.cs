/*
 * Wraps another map layer and shows each vertex of its line and polygon features as a separate
 * point feature at half symbol scale. Extent and change events come from the source, and a refresh
 * only re-raises DataChanged, so vertices are recomputed on every GetFeaturesInView call.
 */
using System.Collections.Generic;
using System.Linq;
using Mapsui;
using Mapsui.Fetcher;
using Mapsui.Geometries;
using Mapsui.Layers;
using Mapsui.Providers;
using Mapsui.Styles;
using NortaVia.MetodosExtension;

namespace NortaVia.Layers
{
    public class VertexOnlyLayer : BaseLayer
    {
        private readonly ILayer _source;

        public override BoundingBox Envelope => _source.Envelope;

        public VertexOnlyLayer(ILayer source)
        {
            _source = source;
            _source.DataChanged += (sender, args) => OnDataChanged(args);
            Style = new SymbolStyle { SymbolScale = 0.5 };
        }

        public override IEnumerable<IFeature> GetFeaturesInView(BoundingBox box, double resolution)
        {
            var features = _source.GetFeaturesInView(box, resolution).ToList();
            foreach (var feature in features)
            {
                if (feature.Geometry is Point) continue; // Ignore points because they are already vertices.
                if (feature.Geometry is MultiPoint) continue;

                // Polygons contribute only their exterior ring; a geometry that MainVertices does
                // not handle throws NotImplementedException.
                foreach (var vertices in feature.Geometry.MainVertices())
                {
                    yield return new Feature { Geometry = vertices };
                }
            }
        }

        public override void RefreshData(BoundingBox extent, double resolution, ChangeType changeType)
        {
            OnDataChanged(new DataChangedEventArgs());
        }
    }
}
