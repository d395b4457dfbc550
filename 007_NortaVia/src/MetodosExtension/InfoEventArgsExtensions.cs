/*
 * Builds display text for a map click: world coordinates rounded to whole units, so 1234.6 shows
 * as 1235, then the feature description.
 */
using Mapsui.UI;

namespace NortaVia.MetodosExtension
{
    internal static class InfoEventArgsExtensions
    {
        public static string ToDisplayText(this MapInfo args)
        {
            return string.Format("World Position={0:F0},{1:F0}\n",
                                 args.WorldPosition.X, args.WorldPosition.Y) +
                                 "Feature=" + args.Feature.ToDisplayText();
        }
    }
}
