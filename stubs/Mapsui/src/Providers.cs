// Stand-in for Mapsui 2.x (not served by any registry here): a map feature, its geometry, attributes and styles.
using System.Collections.Generic;
using Mapsui.Geometries;
using Mapsui.Styles;

namespace Mapsui.Providers
{
    public interface IFeature
    {
        Geometry Geometry { get; set; }
        object this[string key] { get; set; }
        ICollection<IStyle> Styles { get; }
        /// <summary>What the map control drew of this feature, per style; cleared to draw it anew.</summary>
        IDictionary<IStyle, object> RenderedGeometry { get; }
        IEnumerable<string> Fields { get; }
    }

    public class Feature : IFeature
    {
        private readonly Dictionary<string, object> attributes = new Dictionary<string, object>();

        public Geometry Geometry { get; set; }

        /// <summary>The attribute of that name; null when it was never set.</summary>
        public object this[string key]
        {
            get => attributes.TryGetValue(key, out object value) ? value : null;
            set => attributes[key] = value;
        }

        public ICollection<IStyle> Styles { get; } = new List<IStyle>();
        public IDictionary<IStyle, object> RenderedGeometry { get; } = new Dictionary<IStyle, object>();
        public IEnumerable<string> Fields => attributes.Keys;
    }
}
