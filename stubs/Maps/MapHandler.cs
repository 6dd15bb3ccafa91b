// Stands in for Microsoft.Maui.Maps.Handlers (MapHandler and its interfaces) of .NET MAUI Maps on Android: the handler
// connects to the Google map view of the Android stand-in and keeps its GoogleMap in Map once the map is ready.
using Android.Gms.Maps;
using Android.Gms.Maps.Model;
using Microsoft.Maui.Handlers;

namespace Microsoft.Maui.Maps.Handlers;

public interface IMapHandler : IViewHandler
{
}

public interface IMapPinHandler : IElementHandler
{
    new MarkerOptions PlatformView { get; }
}

public class MapHandler : ViewHandler<IMap, MapView>, IMapHandler
{
    public static IPropertyMapper<IMap, IMapHandler> Mapper = new PropertyMapper<IMap, IMapHandler>(ViewMapper);

    public static CommandMapper<IMap, IMapHandler> CommandMapper = new(ViewCommandMapper);

    public MapHandler(IPropertyMapper mapper = null, CommandMapper commandMapper = null)
        : base(mapper ?? Mapper, commandMapper ?? CommandMapper)
    {
    }

    public GoogleMap Map { get; private set; }

    protected override MapView CreatePlatformView() => new(Microsoft.Maui.ApplicationModel.Platform.AppContext);

    protected override void ConnectHandler(MapView platformView)
    {
        base.ConnectHandler(platformView);
        platformView.GetMapAsync(new MapReadyCallback(this));
    }

    private sealed class MapReadyCallback(MapHandler handler) : Java.Lang.Object, IOnMapReadyCallback
    {
        public void OnMapReady(GoogleMap googleMap) => handler.Map = googleMap;
    }
}
