/*
 * Extends the MAUI map with a zoom-controls visibility flag that is published through an event,
 * plus three two-way bindable properties: a collection of app pins, a flag for using the
 * service-area span, and a custom map span. The class only stores these values, and setting the
 * zoom visibility always updates the flag first and then raises the event.
 */
using System.Collections.Generic;
using Microsoft.Maui.Controls.Maps;
using Microsoft.Maui.Maps;

using QuateRen.PelraNex.Mobile.PassengerApp.Entites;
using QuateRen.PelraNex.Mobile.PassengerApp.Events;

namespace QuateRen.PelraNex.Mobile.PassengerApp.UserControls;

public class CustomMap : Microsoft.Maui.Controls.Maps.Map
{
    public event EventHandler<ZoomControlsVisibilityChangedEventArgs> ZoomControlsVisibilityChanged;

	public CustomMap()
	{
	}

    public bool AreZoomControlsVisible { get; private set; }

    /// <summary>
    /// Raises the event on every call, even when the value is unchanged, so handlers should
    /// tolerate repeated notifications.
    /// </summary>
    public void SetZoomControlsVisibility(bool areVisible)
    {
        AreZoomControlsVisible = areVisible;

        ZoomControlsVisibilityChanged?.Invoke(this, new ZoomControlsVisibilityChangedEventArgs(areVisible));
    }

    /// <summary>
    /// Defaults to null, so anything reading CustomPins must handle a missing collection.
    /// </summary>
    public static readonly BindableProperty CustomPinsProperty =
            BindableProperty.Create(nameof(CustomPins),
            typeof(IEnumerable<PassengerAppMapPin>),
            typeof(CustomMap), null,
            BindingMode.TwoWay, null);

    public IEnumerable<PassengerAppMapPin> CustomPins
    {
        get => (IEnumerable<PassengerAppMapPin>)GetValue(CustomPinsProperty);
        set => SetValue(CustomPinsProperty, value);
    }

    public static readonly BindableProperty UseServiceAreaMapSpanProperty =
            BindableProperty.Create(nameof(UseServiceAreaMapSpan), typeof(bool), typeof(CustomMap), false,
            BindingMode.TwoWay, null);

    public bool UseServiceAreaMapSpan
    {
        get => (bool)GetValue(UseServiceAreaMapSpanProperty);
        set => SetValue(UseServiceAreaMapSpanProperty, value);
    }

    public static readonly BindableProperty CustomMapSpanProperty =
            BindableProperty.Create(nameof(CustomMapSpan), typeof(MapSpan), typeof(CustomMap), null,
            BindingMode.TwoWay, null);

    public MapSpan CustomMapSpan
    {
        get => (MapSpan)GetValue(CustomMapSpanProperty);
        set => SetValue(CustomMapSpanProperty, value);
    }
}
