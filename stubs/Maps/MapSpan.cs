// Stands in for Microsoft.Maui.Maps (MapSpan, Distance, MapType, IMap, IMapPin) of .NET MAUI Maps.
namespace Microsoft.Maui.Maps;

public class MapSpan
{
    private MapSpan(Location center, Distance radius)
    {
        Center = center;
        Radius = radius;
    }

    public Location Center { get; }

    public Distance Radius { get; }

    public static MapSpan FromCenterAndRadius(Location center, Distance radius) => new(center, radius);
}

/// <summary>
/// Holds meters only; MAUI's Distance also gives kilometers and miles.
/// </summary>
public readonly struct Distance(double meters)
{
    public double Meters { get; } = meters;

    public static Distance FromMeters(double meters) => new(meters);
}

public enum MapType
{
    Street,
    Satellite,
    Hybrid
}

public interface IMap : IView
{
    IEnumerable<IMapPin> Pins { get; }
}

public interface IMapPin : IElement
{
    object MarkerId { get; set; }
}
