// Stand-in for BruTile (not served by any registry here): the web tile sources of the map's base layers.
using System;
using System.Text;

namespace BruTile
{
    /// <summary>Where the tiles of a base map come from.</summary>
    public interface ITileSource
    {
        string Name { get; }
        Uri GetUri(int level, int col, int row);
    }

    /// <summary>A source whose tiles are downloaded from a URL template: {x} {y} {z} the tile, {k} the quad key, {s} a server, {apikey} the key.</summary>
    public class HttpTileSource : ITileSource
    {
        private readonly string urlTemplate;
        private readonly string[] servers;
        private readonly string apiKey;

        public HttpTileSource(string urlTemplate, string[] servers = null, string apiKey = null, string name = null)
        {
            this.urlTemplate = urlTemplate;
            this.servers = servers ?? new string[0];
            this.apiKey = apiKey;
            Name = name;
        }

        public string Name { get; }

        public Uri GetUri(int level, int col, int row)
        {
            var url = new StringBuilder(urlTemplate)
                .Replace("{x}", col.ToString()).Replace("{y}", row.ToString()).Replace("{z}", level.ToString())
                .Replace("{k}", QuadKey(level, col, row)).Replace("{apikey}", apiKey ?? "");
            if (servers.Length > 0) url.Replace("{s}", servers[Math.Abs(col + row) % servers.Length]);
            return new Uri(url.ToString());
        }

        private static string QuadKey(int level, int col, int row)
        {
            var key = new StringBuilder();
            for (int i = level; i > 0; i--)
            {
                int mask = 1 << (i - 1), digit = 0;
                if ((col & mask) != 0) digit++;
                if ((row & mask) != 0) digit += 2;
                key.Append(digit);
            }
            return key.ToString();
        }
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
                    return new HttpTileSource("https://tile.openstreetmap.org/{z}/{x}/{y}.png", null, apiKey, "OpenStreetMap");
                case KnownTileSource.BingHybrid:
                    return new HttpTileSource("http://ecn.{s}.tiles.virtualearth.net/tiles/h{k}.jpeg?g=517&token={apikey}", new[] { "t0", "t1", "t2", "t3" }, apiKey, "BingHybrid");
                default:
                    throw new NotSupportedException("KnownTileSource not known");
            }
        }
    }
}
