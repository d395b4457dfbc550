// Stand-in for BruTile (not served by any registry here): the web tile sources of the map's base layers.
using System;

namespace BruTile
{
    /// <summary>Where the tiles of a base map come from.</summary>
    public interface ITileSource
    {
        string Name { get; }
    }

    /// <summary>A source whose tiles are downloaded from the web (the console host fetches no tiles).</summary>
    public class HttpTileSource : ITileSource
    {
        public HttpTileSource(string name)
        {
            Name = name;
        }

        public string Name { get; }
    }
}

namespace BruTile.Predefined
{
    public enum KnownTileSource { OpenStreetMap, BingHybrid }

    public static class KnownTileSources
    {
        public static ITileSource Create(KnownTileSource source = KnownTileSource.OpenStreetMap, string apiKey = null)
        {
            switch (source)
            {
                case KnownTileSource.OpenStreetMap:
                    return new HttpTileSource("OpenStreetMap");
                case KnownTileSource.BingHybrid:
                    return new HttpTileSource("BingHybrid");
                default:
                    throw new NotSupportedException("KnownTileSource not known");
            }
        }
    }
}
