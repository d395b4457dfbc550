/*
 * Formats a map feature's attributes as one string for display, with fixed text for a null feature
 * or one without fields.
 */
using Mapsui.Providers;
using System.Linq;
using System.Text;

namespace NortaVia.MetodosExtension
{
    internal static class FeatureExtensions
    {
        public static string ToDisplayText(this IFeature feature)
        {
            if (feature == null) return "no feature";
            if (!feature.Fields.Any()) return "feature with no attributes";
            var builder = new StringBuilder();
            foreach (var field in feature.Fields)
                builder.Append(string.Format("{0}:{1}", field, feature[field]));
            return builder.ToString();
        }
    }
}
