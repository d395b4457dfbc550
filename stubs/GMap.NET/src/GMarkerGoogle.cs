// Stand-in for GMap.NET's Google-style map marker (GMap.NET is not served): the type that a rain-gauge station holds.
namespace GMap.NET.WindowsForms.Markers
{
    public enum GMarkerGoogleType { none = 0, red_dot, green_dot, blue_dot }

    public class GMarkerGoogle : GMapMarker
    {
        public GMarkerGoogleType Type { get; }
        public GMarkerGoogle() : base(new PointLatLng()) { }
        public GMarkerGoogle(PointLatLng Position, GMarkerGoogleType Type) : base(Position) { this.Type = Type; }
    }
}
