// Stand-in for GMap.NET's Google-style map marker (GMap.NET is not served): the type that a rain-gauge station holds.
namespace GMap.NET.WindowsForms.Markers
{
    public class GMarkerGoogle
    {
    }
}
