// Stands in for Microsoft.Maui.Controls.Maps (Map, Pin, MapElement, Polyline) of .NET MAUI Maps: the map holds its pins,
// shapes and visible region and draws nothing; MoveToRegion shows the region at once (VisibleRegion changes).
using System.Collections.ObjectModel;
using Microsoft.Maui.Maps;

[assembly: XmlnsDefinition("http://schemas.microsoft.com/dotnet/2021/maui/maps", "Microsoft.Maui.Controls.Maps")]

namespace Microsoft.Maui.Controls.Maps;

public class Map : View, Microsoft.Maui.Maps.IMap
{
    public static readonly BindableProperty IsScrollEnabledProperty = BindableProperty.Create(nameof(IsScrollEnabled), typeof(bool), typeof(Map), true);

    public static readonly BindableProperty IsZoomEnabledProperty = BindableProperty.Create(nameof(IsZoomEnabled), typeof(bool), typeof(Map), true);

    public static readonly BindableProperty IsShowingUserProperty = BindableProperty.Create(nameof(IsShowingUser), typeof(bool), typeof(Map), false);

    public bool IsScrollEnabled
    {
        get => (bool)GetValue(IsScrollEnabledProperty);
        set => SetValue(IsScrollEnabledProperty, value);
    }

    public bool IsZoomEnabled
    {
        get => (bool)GetValue(IsZoomEnabledProperty);
        set => SetValue(IsZoomEnabledProperty, value);
    }

    public bool IsShowingUser
    {
        get => (bool)GetValue(IsShowingUserProperty);
        set => SetValue(IsShowingUserProperty, value);
    }

    public bool IsTrafficEnabled { get; set; }

    public MapType MapType { get; set; }

    public IList<Pin> Pins { get; } = new ObservableCollection<Pin>();

    IEnumerable<IMapPin> Microsoft.Maui.Maps.IMap.Pins => Pins;

    public IList<MapElement> MapElements { get; } = new ObservableCollection<MapElement>();

    public MapSpan VisibleRegion { get; private set; }

    /// <summary>
    /// In this stub VisibleRegion takes the new span at once and raises PropertyChanged. In .NET
    /// MAUI Maps it changes only after the platform map has moved.
    /// </summary>
    public void MoveToRegion(MapSpan mapSpan)
    {
        VisibleRegion = mapSpan;
        OnPropertyChanged(nameof(VisibleRegion));
    }
}

public class Pin : Element, IMapPin
{
    public string Label { get; set; }

    public Location Location { get; set; }

    public object MarkerId { get; set; }

    public event EventHandler<PinClickedEventArgs> MarkerClicked;

    // A tap on the pin's marker; true when the handlers ask to keep the info window hidden.
    public bool SendMarkerClick()
    {
        var args = new PinClickedEventArgs();
        MarkerClicked?.Invoke(this, args);
        return args.HideInfoWindow;
    }
}

public class PinClickedEventArgs : EventArgs
{
    public bool HideInfoWindow { get; set; }
}

public abstract class MapElement
{
    public Color StrokeColor { get; set; }

    public float StrokeWidth { get; set; }
}

public class Polyline : MapElement
{
    public IList<Location> Geopath { get; } = new List<Location>();
}
