// Stand-in for GMap.NET's WinForms map control (GMap.NET is not served): a control with the map's view state and Web Mercator pixel-to-coordinate math; it loads no tiles.
using System;
using System.Collections.ObjectModel;
using System.Drawing;
using System.Windows.Forms;
using GMap.NET.MapProviders;

namespace GMap.NET
{
    public struct PointLatLng
    {
        public double Lat { get; set; }
        public double Lng { get; set; }
        public PointLatLng(double Lat, double Lng) { this.Lat = Lat; this.Lng = Lng; }
    }
    public delegate void MapDrag();
    public delegate void MapZoomChanged();
    public enum MouseWheelZoomType { MousePositionAndCenter, MousePositionWithoutCenter, ViewCenter }

    public class GMaps
    {
        public bool UseDirectionsCache { get; set; }
        public bool UseGeocoderCache { get; set; }
        public bool UseMemoryCache { get; set; }
        public bool UsePlacemarkCache { get; set; }
        public bool UseRouteCache { get; set; }
        public bool UseUrlCache { get; set; }
    }
}

namespace GMap.NET.MapProviders
{
    public class GMapProvider { public string Name { get; internal set; } }
    public static class GMapProviders { public static readonly GMapProvider GoogleMap = new GMapProvider { Name = "GoogleMap" }; }
}

namespace GMap.NET.WindowsForms
{
    public enum HelperLineOptions { DontShow, ShowAlways, ShowOnModifierKey }
    public enum ScaleModes { Integer, Fractional }

    public class GMapMarker
    {
        public PointLatLng Position { get; set; }
        public string ToolTipText { get; set; }
        public GMapMarker(PointLatLng Position) { this.Position = Position; }
    }

    public class GMapOverlay
    {
        public string Id { get; }
        public ObservableCollection<GMapMarker> Markers { get; } = new ObservableCollection<GMapMarker>();
        public GMapOverlay(string Id) { this.Id = Id; }
    }

    public class GMapControl : UserControl
    {
        public GMaps Manager { get; } = new GMaps();
        public GMapProvider MapProvider { get; set; }
        public ObservableCollection<GMapOverlay> Overlays { get; } = new ObservableCollection<GMapOverlay>();
        public PointLatLng Position { get; set; }
        public float Bearing { get; set; }
        public bool CanDragMap { get; set; }
        public Color EmptyTileColor { get; set; }
        public bool GrayScaleMode { get; set; }
        public HelperLineOptions HelperLineOption { get; set; }
        public int LevelsKeepInMemmory { get; set; }
        public bool MarkersEnabled { get; set; }
        public int MaxZoom { get; set; }
        public int MinZoom { get; set; }
        public bool MouseWheelZoomEnabled { get; set; }
        public MouseWheelZoomType MouseWheelZoomType { get; set; }
        public bool NegativeMode { get; set; }
        public bool PolygonsEnabled { get; set; }
        public int RetryLoadTile { get; set; }
        public bool RoutesEnabled { get; set; }
        public ScaleModes ScaleMode { get; set; }
        public Color SelectedAreaFillColor { get; set; }
        public bool ShowTileGridLines { get; set; }
        public bool ShowCenter { get; set; }
        public MouseButtons DragButton { get; set; }
        double zoom;
        /// <summary>
        /// The value is stored as given and the event fires on every set, whereas GMap.NET keeps
        /// the zoom within MinZoom and MaxZoom.
        /// </summary>
        public double Zoom { get => zoom; set { zoom = value; OnMapZoomChanged?.Invoke(); } }
        /// <summary>
        /// Nothing in this stub ever raises OnMapDrag, because it handles no mouse dragging, while
        /// GMap.NET raises it as the map is dragged.
        /// </summary>
        public event MapDrag OnMapDrag;
        public event MapZoomChanged OnMapZoomChanged;

        /// <summary>The coordinate under a control pixel, with Position at the control's centre (Web Mercator, 256-pixel tiles).</summary>
        public PointLatLng FromLocalToLatLng(int X, int Y)
        {
            double Escala = 256 * Math.Pow(2, Zoom);
            double Cx = (Position.Lng + 180) / 360 * Escala;
            double S = Math.Sin(Position.Lat * Math.PI / 180);
            double Cy = (0.5 - Math.Log((1 + S) / (1 - S)) / (4 * Math.PI)) * Escala;
            double Px = Cx + X - Width / 2.0, Py = Cy + Y - Height / 2.0;
            double Lng = Px / Escala * 360 - 180;
            double N = Math.PI - 2 * Math.PI * Py / Escala;
            return new PointLatLng(180 / Math.PI * Math.Atan(Math.Sinh(N)), Lng);
        }
    }
}
