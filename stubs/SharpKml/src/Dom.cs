// Stand-in for SharpKml.Core (not served by any registry here): the KML elements the topography code reads and writes.
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using SharpKml.Base;

namespace SharpKml.Base
{
    /// <summary>A position: latitude, longitude and (optional) altitude, in degrees and metres.</summary>
    public sealed class Vector
    {
        public Vector() { }
        public Vector(double latitude, double longitude) { Latitude = latitude; Longitude = longitude; }
        public Vector(double latitude, double longitude, double altitude) : this(latitude, longitude) { Altitude = altitude; }
        public double Latitude { get; set; }
        public double Longitude { get; set; }
        public double? Altitude { get; set; }
    }
}

namespace SharpKml.Dom
{
    public abstract class Element
    {
        internal readonly List<Element> Children = new List<Element>();
    }

    public enum AltitudeMode { ClampToGround, RelativeToGround, Absolute }

    public sealed class Description
    {
        public string Text { get; set; }
    }

    public abstract class Feature : Element
    {
        public string Name { get; set; }
        public Description Description { get; set; }
    }

    public abstract class Container : Feature
    {
        public IEnumerable<Feature> Features => Children.OfType<Feature>();
        public void AddFeature(Feature feature) => Children.Add(feature);
    }

    public sealed class Folder : Container { }

    public sealed class Document : Container { }

    public sealed class Kml : Element
    {
        internal readonly Dictionary<string, string> Prefixes = new Dictionary<string, string>();

        public Feature Feature
        {
            get => Children.OfType<Feature>().FirstOrDefault();
            set { Children.Clear(); if (value != null) Children.Add(value); }
        }

        public void AddNamespacePrefix(string prefix, string uri) => Prefixes[prefix] = uri;
    }

    public abstract class Geometry : Element { }

    public sealed class Placemark : Feature
    {
        public Geometry Geometry
        {
            get => Children.OfType<Geometry>().FirstOrDefault();
            set { Children.RemoveAll(c => c is Geometry); if (value != null) Children.Add(value); }
        }
    }

    public sealed class MultipleGeometry : Geometry { }

    public sealed class Point : Geometry
    {
        public Vector Coordinate { get; set; }
        public bool? Extrude { get; set; }
        public AltitudeMode? AltitudeMode { get; set; }
    }

    public sealed class CoordinateCollection : Element, IEnumerable<Vector>
    {
        private readonly List<Vector> points;
        public CoordinateCollection() { points = new List<Vector>(); }
        public CoordinateCollection(IEnumerable<Vector> points) { this.points = points.ToList(); }
        public int Count => points.Count;
        public void Add(Vector point) => points.Add(point);
        public IEnumerator<Vector> GetEnumerator() => points.GetEnumerator();
        IEnumerator IEnumerable.GetEnumerator() => GetEnumerator();
    }

    public sealed class LineString : Geometry
    {
        public CoordinateCollection Coordinates { get; set; }
    }

    public sealed class LinearRing : Geometry
    {
        public CoordinateCollection Coordinates { get; set; }
    }

    public sealed class OuterBoundary : Element
    {
        public LinearRing LinearRing { get; set; }
    }

    public sealed class Polygon : Geometry
    {
        public OuterBoundary OuterBoundary { get; set; }
    }
}
