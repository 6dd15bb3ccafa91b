/*
 * Shows MAUI map pins as Google Maps markers on Android by replacing the stock Pins mapping with
 * one that deletes every marker it added before and rebuilds them from the current pins. When the
 * native view connects, the handler asks for the GoogleMap asynchronously, and the ready callback
 * re-runs the Pins mapping and hides the built-in map controls. The Markers list is the state
 * shared between these steps. Pins of the passenger pin type load their image first and get their
 * icon, rotation, anchor and z-index inside the load callback. Other pins are added at once with
 * the options from their own pin handler.
 */
using Android.Gms.Maps;
using Android.Gms.Maps.Model;
using Android.Graphics;
using Android.Graphics.Drawables;
using Android.Runtime;
using QuateRen.PelraNex.Mobile.Common.Entities;
using QuateRen.PelraNex.Mobile.PassengerApp.Entites;
using Microsoft.Maui.Handlers;
using Microsoft.Maui.Maps;
using Microsoft.Maui.Maps.Handlers;
using Microsoft.Maui.Platform;
using Debug = System.Diagnostics.Debug;
using IMap = Microsoft.Maui.Maps.IMap;

namespace QuateRen.PelraNex.Mobile.PassengerApp.Handlers;

public class CustomMapHandler : MapHandler
{
    /// <summary>
    /// Holds every marker this handler added, so that MapPins can remove each one from the map and
    /// clear the list before adding the new set.
    /// </summary>
    public List<Marker> Markers { get; } = new List<Marker>();

    /// <summary>
    /// CustomMapper sends changes to Pins to MapPins; all other properties and commands keep the
    /// base mappings.
    /// </summary>
    public CustomMapHandler() : base(CustomMapper, CommandMapper)
    {
    }

    protected override void ConnectHandler(MapView platformView)
    {
        base.ConnectHandler(platformView);
        var callbackHandler = new MapCallbackHandler(this);
        // AddPins returns early while Map or MauiContext is null, so the Pins update in the ready
        // callback lets pins set before the map was available be mapped again.
        PlatformView.GetMapAsync(callbackHandler);
    }

    private class MapCallbackHandler : Java.Lang.Object, IOnMapReadyCallback
    {
        private readonly IMapHandler mapHandler;

        public MapCallbackHandler(IMapHandler mapHandler)
        {
            this.mapHandler = mapHandler;
        }

        public void OnMapReady(GoogleMap googleMap)
        {
            // UpdateValue runs the mapper entry for Pins, which here is MapPins.
            mapHandler.UpdateValue(nameof(IMap.Pins));

            googleMap.UiSettings.ZoomControlsEnabled = false;
            googleMap.UiSettings.MyLocationButtonEnabled = false;
            googleMap.UiSettings.CompassEnabled = false;
        }
    }

    /// <summary>
    /// The 'new' keyword hides the base method of the same name; only CustomMapper points to this
    /// one.
    /// </summary>
    private static new void MapPins(IMapHandler handler, IMap map)
    {
        if (handler is CustomMapHandler customHandler)
        {
            foreach (var marker in customHandler.Markers)
            {
                marker.Remove();
            }
            customHandler.Markers.Clear();
            customHandler.AddPins(map.Pins);
        }
    }

    private void AddPins(IEnumerable<IMapPin> mapPins)
    {
        if (Map is null || MauiContext is null)
        {
            return;
        }

        foreach (IMapPin pin in mapPins)
        {
            if (pin.ToHandler(MauiContext) is IMapPinHandler handler)
            {
                var markerOption = handler.PlatformView;

                if (pin is PassengerAppMapPin passengerAppMapPin)
                {
                    // The image loads asynchronously, so markers for these pins are added inside
                    // the callback, possibly after the loop has finished and not in pin order.
                    passengerAppMapPin.ImageSource.LoadImage(MauiContext, result =>
                    {

                        // If the result is null or not a BitmapDrawable, none of the custom
                        // settings are applied, but the marker is still added with the pin
                        // handler's default options.
                        if (result?.Value is BitmapDrawable drawable)
                        {
                            Bitmap? image = drawable.Bitmap;
                            markerOption.SetIcon(BitmapDescriptorFactory.FromBitmap(image));
                            markerOption.SetRotation((float)passengerAppMapPin.Rotation);
                            var anchorPoint = GetAnchorPoint(passengerAppMapPin.Anchor);
                            markerOption.Anchor(anchorPoint.AnchorU, anchorPoint.AnchorV);

                            if (passengerAppMapPin.PinType == CommonMobileEnumValues.MapPinType.FreeDriver)
                            {
                                // A FreeDriver pin gets the largest possible z-index, so it is
                                // drawn above every other marker.
                                markerOption.InvokeZIndex(float.MaxValue);
                            }
                        }
                        AddMarker(Map, pin,Markers,markerOption);
                    });
                }
                else
                {
                    AddMarker(Map, pin, Markers, markerOption);
                }
            }
        }
    }

    /// <summary>
    /// Anchors are fractions of the icon's width and height, measured from its top-left corner. For
    /// example, BottomCenter gives (0.5, 1), which puts the middle of the image's bottom edge on
    /// the pin coordinate. Any value not listed falls back to the centre.
    /// </summary>
    private static (float AnchorU, float AnchorV) GetAnchorPoint(PassengerAppEnumValues.PassengerAppMapPinAnchor anchor)
    {
        return anchor switch
        {
            PassengerAppEnumValues.PassengerAppMapPinAnchor.TopLeft => (0, 0),
            PassengerAppEnumValues.PassengerAppMapPinAnchor.TopCenter => (0.5f, 0),
            PassengerAppEnumValues.PassengerAppMapPinAnchor.TopRight => (1, 0),
            PassengerAppEnumValues.PassengerAppMapPinAnchor.Center => (0.5f, 0.5f),
            PassengerAppEnumValues.PassengerAppMapPinAnchor.BottomLeft => (0f, 1f),
            PassengerAppEnumValues.PassengerAppMapPinAnchor.BottomCenter => (.5f, 1f),
            PassengerAppEnumValues.PassengerAppMapPinAnchor.BottomRight => (1f, 1f),
            PassengerAppEnumValues.PassengerAppMapPinAnchor.LeftCenter => (0, 0.5f),
            PassengerAppEnumValues.PassengerAppMapPinAnchor.RightCenter => (1, 0.5f),
            _ => (0.5f, 0.5f),
        };
    }

    /// <summary>
    /// Writes the native marker id back into pin.MarkerId so that the pin and its marker can be
    /// matched. The marker is also kept in the list so the next pins update can remove it.
    /// </summary>
    private static void AddMarker(GoogleMap map, IMapPin pin, List<Marker> markers, MarkerOptions markerOption)
    {
        var marker = map.AddMarker(markerOption);
        pin.MarkerId = marker.Id;
        markers.Add(marker);
    }

    /// <summary>
    /// Built on a copy of MapHandler.Mapper, so only the Pins entry differs from the base mapping.
    /// </summary>
    public static new readonly IPropertyMapper<IMap, IMapHandler> CustomMapper =
    new PropertyMapper<IMap, IMapHandler>(MapHandler.Mapper)
    {
        [nameof(IMap.Pins)] = MapPins
    };
}
