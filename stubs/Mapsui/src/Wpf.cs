// Stand-in for Mapsui 2.x (not served by any registry here): the WPF map control that shows and navigates the map.
using System;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using Mapsui.Geometries;
using Mapsui.Layers;
using Mapsui.Providers;
using Mapsui.Styles;
using Mapsui.UI;
using Brush = System.Windows.Media.Brush;

namespace Mapsui.UI.Wpf
{
    public enum RenderMode { Skia, Wpf }

    /// <summary>Where the control looks: the world point at its centre, world units per pixel and rotation.</summary>
    public class Viewport
    {
        public Geometries.Point Center { get; set; } = new Geometries.Point(0, 0);
        public double Resolution { get; set; } = 1;
        public double Rotation { get; set; }
        public double Width { get; set; }
        public double Height { get; set; }

        public Geometries.Point ScreenToWorld(Geometries.Point screen)
        {
            var offset = Projection.Algorithms.RotateClockwiseDegrees((screen.X - Width / 2) * Resolution, (Height / 2 - screen.Y) * Resolution, Rotation);
            return new Geometries.Point(Center.X + offset.X, Center.Y + offset.Y);
        }

        public Geometries.Point WorldToScreen(Geometries.Point world)
        {
            var offset = Projection.Algorithms.RotateClockwiseDegrees((world.X - Center.X) / Resolution, (world.Y - Center.Y) / Resolution, -Rotation);
            return new Geometries.Point(Width / 2 + offset.X, Height / 2 - offset.Y);
        }
    }

    public class Navigator
    {
        private readonly MapControl control;
        internal Navigator(MapControl control) { this.control = control; }

        /// <summary>Centres the view on the box and zooms so that all of it shows.</summary>
        public void NavigateTo(BoundingBox box)
        {
            var viewport = control.Viewport;
            viewport.Center = new Geometries.Point((box.Min.X + box.Max.X) / 2, (box.Min.Y + box.Max.Y) / 2);
            viewport.Resolution = Math.Max(box.Width / Math.Max(viewport.Width, 1), box.Height / Math.Max(viewport.Height, 1));
            control.RefreshGraphics();
        }

        public void RotateTo(double rotation, long duration = 0)
        {
            if (control.Map.RotationLock) return;
            control.Viewport.Rotation = rotation;
            control.RefreshGraphics();
        }
    }

    /// <summary>Draws the vector features of the map's enabled layers; web tiles are not drawn.</summary>
    public class MapControl : Control
    {
        private Map map = new Map();

        public MapControl()
        {
            Navigator = new Navigator(this);
            SizeChanged += (s, e) => { Viewport.Width = ActualWidth; Viewport.Height = ActualHeight; RefreshGraphics(); };
        }

        public Map Map { get => map; set { map = value; RefreshGraphics(); } }
        public RenderMode RenderMode { get; set; }
        public Viewport Viewport { get; } = new Viewport();
        public Navigator Navigator { get; }
        public double UnSnapRotationDegrees { get; set; }
        public double ReSnapRotationDegrees { get; set; }

        public void Refresh() => RefreshGraphics();
        public void RefreshGraphics() => InvalidateVisual();

        /// <summary>The topmost feature of a map-info layer within a few pixels of the screen point.</summary>
        public MapInfo GetMapInfo(Geometries.Point screenPosition, int margin = 4)
        {
            var world = Viewport.ScreenToWorld(screenPosition);
            var info = new MapInfo { WorldPosition = world, Resolution = Viewport.Resolution };
            var box = new BoundingBox(world, world).Grow(margin * Viewport.Resolution);
            foreach (var layer in Map.Layers.Reverse().Where(l => l.IsMapInfoLayer && l.Enabled))
            {
                var feature = layer.GetFeaturesInView(box, Viewport.Resolution).LastOrDefault();
                if (feature != null) { info.Feature = feature; info.Layer = layer; break; }
            }
            return info;
        }

        protected override void OnRender(DrawingContext dc)
        {
            var back = Map.BackColor;
            dc.DrawRectangle(new SolidColorBrush(System.Windows.Media.Color.FromArgb((byte)back.A, (byte)back.R, (byte)back.G, (byte)back.B)), null, new Rect(0, 0, ActualWidth, ActualHeight));
            var view = new BoundingBox(Viewport.ScreenToWorld(new Geometries.Point(0, ActualHeight)), Viewport.ScreenToWorld(new Geometries.Point(ActualWidth, 0)));
            foreach (var layer in Map.Layers.Where(l => l.Enabled))
            {
                var style = (layer.Style as StyleCollection)?.FirstOrDefault() ?? layer.Style;
                var vector = style as VectorStyle ?? new VectorStyle();
                var pen = new System.Windows.Media.Pen(ToBrush(vector.Line?.Color ?? Styles.Color.Black, layer.Opacity), vector.Line?.Width ?? 1);
                foreach (var feature in layer.GetFeaturesInView(view, Viewport.Resolution))
                {
                    if (feature.Geometry is Geometries.Point point)
                        dc.DrawEllipse(ToBrush(vector.Fill?.Color ?? Styles.Color.White, layer.Opacity), pen, ToScreen(point), 4, 4);
                    else if (feature.Geometry is LineString line)
                        DrawPath(dc, line.Vertices, false, null, pen);
                    else if (feature.Geometry is Polygon polygon)
                        DrawPath(dc, polygon.ExteriorRing.Vertices, true, vector.Fill == null ? null : ToBrush(vector.Fill.Color, layer.Opacity * 0.5), pen);
                }
            }
        }

        private void DrawPath(DrawingContext dc, System.Collections.Generic.IList<Geometries.Point> vertices, bool closed, Brush fill, System.Windows.Media.Pen pen)
        {
            if (vertices.Count < 2) return;
            var figure = new PathFigure { StartPoint = ToScreen(vertices[0]), IsClosed = closed };
            foreach (var v in vertices.Skip(1)) figure.Segments.Add(new LineSegment(ToScreen(v), true));
            dc.DrawGeometry(fill, pen, new PathGeometry(new[] { figure }));
        }

        private System.Windows.Point ToScreen(Geometries.Point world)
        {
            var screen = Viewport.WorldToScreen(world);
            return new System.Windows.Point(screen.X, screen.Y);
        }

        private static Brush ToBrush(Styles.Color color, double opacity)
            => new SolidColorBrush(System.Windows.Media.Color.FromArgb((byte)(color.A * Math.Min(1, opacity)), (byte)color.R, (byte)color.G, (byte)color.B));
    }

    public static class PointExtensions
    {
        public static Geometries.Point ToMapsui(this System.Windows.Point point) => new Geometries.Point(point.X, point.Y);
    }
}
