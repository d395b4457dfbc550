// Stand-in for Mapsui 2.x (not served by any registry here): the map, its layers and the geometry helpers the editing code uses.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using BruTile;
using BruTile.Predefined;
using Mapsui.Fetcher;
using Mapsui.Geometries;
using Mapsui.Layers;
using Mapsui.Providers;
using Mapsui.Styles;

namespace Mapsui
{
    /// <summary>The map shown by the map control: its layers, drawn in list order.</summary>
    public class Map
    {
        public LayerCollection Layers { get; } = new LayerCollection();
        public Color BackColor { get; set; } = Color.White;
        public bool RotationLock { get; set; }
        public bool PanLock { get; set; }

        /// <summary>The extent of all layers together; null while no layer has one.</summary>
        public BoundingBox Envelope => Layers.Select(l => l.Envelope).Where(e => e != null).Aggregate((BoundingBox)null, (a, e) => e.Join(a));
    }
}

namespace Mapsui.Fetcher
{
    public enum ChangeType { Continuous, Discrete }

    public class DataChangedEventArgs : EventArgs { }

    public delegate void DataChangedEventHandler(object sender, DataChangedEventArgs e);
}

namespace Mapsui.Logging
{
    public enum LogLevel { Error, Warning, Information, Debug, Trace }
}

namespace Mapsui.Layers
{
    /// <summary>A layer of the map.</summary>
    public interface ILayer
    {
        string Name { get; set; }
        bool Enabled { get; set; }
        double Opacity { get; set; }
        bool IsMapInfoLayer { get; set; }
        IStyle Style { get; set; }
        BoundingBox Envelope { get; }
        event DataChangedEventHandler DataChanged;
        IEnumerable<IFeature> GetFeaturesInView(BoundingBox box, double resolution);
    }

    public abstract class BaseLayer : ILayer
    {
        public string Name { get; set; }
        public bool Enabled { get; set; } = true;
        public double Opacity { get; set; } = 1;
        public bool IsMapInfoLayer { get; set; }
        public IStyle Style { get; set; } = new VectorStyle();
        public abstract BoundingBox Envelope { get; }
        public event DataChangedEventHandler DataChanged;
        public abstract IEnumerable<IFeature> GetFeaturesInView(BoundingBox box, double resolution);
        public abstract void RefreshData(BoundingBox extent, double resolution, ChangeType changeType);
        protected void OnDataChanged(DataChangedEventArgs args) => DataChanged?.Invoke(this, args);
    }

    /// <summary>A layer whose features are held in memory and may be added and removed.</summary>
    public class WritableLayer : BaseLayer
    {
        private readonly List<IFeature> features = new List<IFeature>();

        public IEnumerable<IFeature> GetFeatures() => features.ToList();
        public void Add(IFeature feature) => features.Add(feature);
        public void AddRange(IEnumerable<IFeature> range) => features.AddRange(range);
        public void Clear() => features.Clear();
        public bool TryRemove(IFeature feature) => features.Remove(feature);

        public override BoundingBox Envelope => features.Where(f => f.Geometry != null).Aggregate((BoundingBox)null, (a, f) => f.Geometry.BoundingBox?.Join(a) ?? a);

        public override IEnumerable<IFeature> GetFeaturesInView(BoundingBox box, double resolution)
            => features.Where(f => f.Geometry != null && f.Geometry.BoundingBox != null && f.Geometry.BoundingBox.Intersects(box)).ToList();

        public override void RefreshData(BoundingBox extent, double resolution, ChangeType changeType) => OnDataChanged(new DataChangedEventArgs());
    }

    /// <summary>A base map layer of web tiles (Web Mercator); it holds no vector features.</summary>
    public class TileLayer : BaseLayer
    {
        public TileLayer(ITileSource tileSource, int minTiles = 200, int maxTiles = 300)
        {
            Name = tileSource.Name;
        }

        public override BoundingBox Envelope => new BoundingBox(new Point(-20037508.342789, -20037508.342789), new Point(20037508.342789, 20037508.342789));
        public override IEnumerable<IFeature> GetFeaturesInView(BoundingBox box, double resolution) => Enumerable.Empty<IFeature>();
        public override void RefreshData(BoundingBox extent, double resolution, ChangeType changeType) => OnDataChanged(new DataChangedEventArgs());
    }

    /// <summary>The layers of a map, bottom first.</summary>
    public class LayerCollection : IEnumerable<ILayer>
    {
        private readonly List<ILayer> layers = new List<ILayer>();
        public void Add(ILayer layer) => layers.Add(layer);
        public void Insert(int index, ILayer layer) => layers.Insert(index, layer);
        public bool Remove(ILayer layer) => layers.Remove(layer);
        public void Clear() => layers.Clear();
        public IEnumerator<ILayer> GetEnumerator() => layers.GetEnumerator();
        IEnumerator IEnumerable.GetEnumerator() => GetEnumerator();
    }
}

namespace Mapsui.Utilities
{
    public static class OpenStreetMap
    {
        public static TileLayer CreateTileLayer() => new TileLayer(KnownTileSources.Create(KnownTileSource.OpenStreetMap)) { Name = "OpenStreetMap" };
    }
}

namespace Mapsui.Projection
{
    public static class Algorithms
    {
        /// <summary>The point (x, y) turned clockwise about the origin.</summary>
        public static Point RotateClockwiseDegrees(double x, double y, double degrees)
        {
            double radians = -degrees * Math.PI / 180;
            return new Point(x * Math.Cos(radians) - y * Math.Sin(radians), x * Math.Sin(radians) + y * Math.Cos(radians));
        }
    }
}

namespace Mapsui.Geometries.Utilities
{
    public static class CGAlgorithms
    {
        /// <summary>Distance from p to the segment AB.</summary>
        public static double DistancePointLine(Point p, Point A, Point B)
        {
            double dx = B.X - A.X, dy = B.Y - A.Y, length2 = dx * dx + dy * dy;
            double t = length2 == 0 ? 0 : Math.Max(0, Math.Min(1, ((p.X - A.X) * dx + (p.Y - A.Y) * dy) / length2));
            double x = A.X + t * dx - p.X, y = A.Y + t * dy - p.Y;
            return Math.Sqrt(x * x + y * y);
        }
    }
}

namespace Mapsui.UI
{
    /// <summary>What lies under a place of the map control.</summary>
    public class MapInfo
    {
        public Point WorldPosition { get; set; }
        public double Resolution { get; set; }
        public IFeature Feature { get; set; }
        public ILayer Layer { get; set; }
    }
}
