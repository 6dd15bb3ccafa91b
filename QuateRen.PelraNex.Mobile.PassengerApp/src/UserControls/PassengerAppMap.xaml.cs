/*
 * Wraps a custom map control (DisplayMap, created from XAML) in a ContentView and connects it to a
 * view model in both directions through bindable properties. Inbound, the property-changed
 * callbacks push values into DisplayMap: they move the region, replace pins and map elements,
 * toggle zoom controls and adjust the bottom margin. Outbound, DisplayMap's VisibleRegion changes
 * are debounced with one-second dispatcher timers and reported through MapMovedCommand and
 * MapCenterChangedCommand. The field _viewModelRequestedPosition links the two paths: it is set
 * before a view-model-driven move, and any region change whose center lies within 5 of it (as
 * computed by GPSHelper) is not reported back.
 */
using QuateRen.PelraNex.Mobile.Common.Logging;
using QuateRen.PelraNex.Mobile.Common.Extensions;
using Microsoft.Maui.Maps;
using QuateRen.PelraNex.Mobile.PassengerApp.Entites;
using System.Collections.ObjectModel;
using Microsoft.Maui.Controls.Maps;
using QuateRen.PelraNex.Mobile.PassengerApp.Constans;

namespace QuateRen.PelraNex.Mobile.PassengerApp.UserControls;

public partial class PassengerAppMap : ContentView
{
    /// <summary>
    /// Setting this from the view model moves the map through OnMapCenterPositionChanged using the
    /// fixed MapZoomDistanceInMeters radius.
    /// </summary>
    public static readonly BindableProperty MapCenterPositionProperty = BindableProperty.Create(nameof(MapCenterPosition),
    typeof(Location), typeof(PassengerAppMap), null, BindingMode.OneWay, propertyChanged: OnMapCenterPositionChanged);

    /// <summary>
    /// Last center sent toward MapCenterChangedCommand. It starts at (0,0) and is compared exactly,
    /// so the center timer is restarted only when the visible center actually differs.
    /// </summary>
    Location _lastSetCenterPosition = new Location(0, 0);
    /// <summary>
    /// Position most recently requested through MapCenterPosition. DisplayMap_PropertyChanged uses
    /// it to drop region changes that are echoes of that request.
    /// </summary>
    Location _viewModelRequestedPosition = new Location();
    /// <summary>
    /// Timestamp of the latest reported region change, taken with DateTime.Now because
    /// ExecuteMapMovedCommand compares it against DateTime.Now.
    /// </summary>
    private DateTime _lastMapChange = DateTime.MinValue;
    /// <summary>
    /// Timestamp of the latest center change, taken with DateTime.UtcNow to match the comparison in
    /// ExecuteMapCenterChangedCommand. The two timestamps must each stay on their own clock.
    /// </summary>
    private DateTime _lastMapCenterChange = DateTime.MinValue;

    /// <summary>
    /// The elements are copied into DisplayMap.MapElements only when the whole collection is
    /// assigned. No CollectionChanged handler exists here, so adding to the same collection later
    /// is not shown.
    /// </summary>
    public static readonly BindableProperty DisplayableMapElementsProperty = BindableProperty.Create(
        nameof(DisplayableMapElements),
        typeof(ObservableCollection<DisplayableMapElement>),
        typeof(PassengerAppMap),
        null,
        BindingMode.OneWay,
        propertyChanged: OnDisplayableMapElementsChanged);

    public static readonly BindableProperty PinsProperty = BindableProperty.Create(
       nameof(Pins),
       typeof(ObservableCollection<PassengerAppMapPin>),
       typeof(PassengerAppMap),
       null,
       BindingMode.OneWay,
       propertyChanged: OnMapPinsChanged);

    /// <summary>
    /// Invoked with DisplayMap.VisibleRegion once the region has stopped changing for about one
    /// second.
    /// </summary>
    public static readonly BindableProperty MapMovedCommandProperty = BindableProperty.Create(
       nameof(MapMovedCommand),
       typeof(Command<MapSpan>),
       typeof(PassengerAppMap),
       null,
       BindingMode.OneWay);

    /// <summary>
    /// Invoked with the new visible center once the center has stopped changing for about one
    /// second.
    /// </summary>
    public static readonly BindableProperty MapCenterChangedCommandProperty = BindableProperty.Create(
       nameof(MapCenterChangedCommand),
       typeof(Command<Location>),
       typeof(PassengerAppMap),
       null,
       BindingMode.OneWay);

    public static readonly BindableProperty PinImageSourceProperty =
               BindableProperty.Create(nameof(PinImageSource), typeof(string), typeof(PassengerAppMap), default(string?));

    public static readonly BindableProperty IsPinVisibleProperty =
      BindableProperty.Create(nameof(IsPinVisible), typeof(bool), typeof(PassengerAppMap), default);

    public static readonly BindableProperty IsAddressPredictionVisibleProperty =
        BindableProperty.Create(nameof(IsAddressPredictionVisible), typeof(bool), typeof(PassengerAppMap), default);

    /// <summary>
    /// Changing this also drives AreZoomControlsVisible and the zoom controls on DisplayMap; see
    /// OnIsMapMoveAllowedChanged.
    /// </summary>
    public static readonly BindableProperty IsMapMoveAllowedProperty =
        BindableProperty.Create(nameof(IsMapMoveAllowed), typeof(bool), typeof(PassengerAppMap), default, BindingMode.OneWay, null, propertyChanged: OnIsMapMoveAllowedChanged);

    public static readonly BindableProperty AreZoomControlsVisibleProperty =
        BindableProperty.Create(nameof(AreZoomControlsVisible), typeof(bool), typeof(PassengerAppMap), false, BindingMode.OneWayToSource); // Only sets property, does not listen to change in bound instance

    public static readonly BindableProperty PredicterFromAddressStringProperty =
      BindableProperty.Create(nameof(PredicterFromAddressString), typeof(string), typeof(PassengerAppMap), default(string));

    /// <summary>
    /// OneWayToSource keeps the view model from pushing here. The callback still runs whenever the
    /// control's own value changes, and it then stores the span on DisplayMap and moves there.
    /// </summary>
    public static readonly BindableProperty CustomMapSpanProperty =
       BindableProperty.Create(nameof(CustomMapSpan), typeof(MapSpan), typeof(PassengerAppMap), default(MapSpan),
           BindingMode.OneWayToSource, propertyChanged: OnCustomMapSpanChanged);

    public static readonly BindableProperty PredictionsProperty =
      BindableProperty.Create(nameof(Predictions), typeof(ObservableCollection<FromAddressPrediction>), typeof(PassengerAppMap), default(ObservableCollection<FromAddressPrediction>));

    public static readonly BindableProperty PredicterFromAddressTappedCommandProperty =
      BindableProperty.Create(nameof(PredicterFromAddressTappedCommand), typeof(Command), typeof(PassengerAppMap), default(Command));

    public static readonly BindableProperty PredicterSelectedPredictionProperty =
     BindableProperty.Create(nameof(PredicterSelectedPrediction), typeof(FromAddressPrediction), typeof(PassengerAppMap), default(FromAddressPrediction));

    public static readonly BindableProperty PredicterAddressBoxHeightProperty =
      BindableProperty.Create(nameof(PredicterAddressBoxHeight), typeof(GridLength), typeof(PassengerAppMap), GridLength.Auto);

    public static readonly BindableProperty PredicterListMaxHeightProperty =
      BindableProperty.Create(nameof(PredicterListMaxHeight), typeof(double), typeof(PassengerAppMap), -1d);

    public static readonly BindableProperty IsNativeMapUserLocationDisplayShowProperty =
      BindableProperty.Create(nameof(IsNativeMapUserLocationDisplayShow), typeof(bool), typeof(PassengerAppMap), true);

    /// <summary>
    /// Only the bottom edge of this view's Margin is changed from this value; null leaves the
    /// current margin as it is.
    /// </summary>
    public static readonly BindableProperty MarginBottomRequestProperty =
      BindableProperty.Create(nameof(MarginBottomRequest), typeof(double?), typeof(PassengerAppMap), default(double?), propertyChanged: OnMarginBottomRequestChanged);

    public static readonly BindableProperty UseServiceAreaMapSpanProperty =
      BindableProperty.Create(nameof(UseServiceAreaMapSpan), typeof(bool), typeof(PassengerAppMap), false);

    /// <summary>
    /// These three use OneWayToSource, so their values flow from this control to the bound view
    /// model and never the other way.
    /// </summary>
    public static readonly BindableProperty IsMapVisibleDuringLoadingProperty =
        BindableProperty.Create(nameof(IsMapVisibleDuringLoading), typeof(bool), typeof(PassengerAppMap), true, BindingMode.OneWayToSource);

    public static readonly BindableProperty IsMapLoadingProperty =
        BindableProperty.Create(nameof(IsMapLoading), typeof(bool), typeof(PassengerAppMap), false, BindingMode.OneWayToSource);
    public static readonly BindableProperty IsMapLoadingIndicatorEnabledProperty =
        BindableProperty.Create(nameof(IsMapLoadingIndicatorEnabled), typeof(bool), typeof(PassengerAppMap), false, BindingMode.OneWayToSource);


    /// <summary>
    /// BindableProperty skips the callback when the new value equals the old one. Assigning the
    /// same request instance again therefore does not move the map, while each new instance does.
    /// </summary>
    public static readonly BindableProperty NavigateToUserPositionRequestProperty =
        BindableProperty.Create(nameof(NavigateToUserPositionRequest), typeof(NavigateToUserPositionRequest), typeof(PassengerAppMap), default, propertyChanged: OnNavigateToUserPositionRequestChanged);



    public PassengerAppMap()
    {
        // DisplayMap exists only after InitializeComponent, so the PropertyChanged subscription
        // must come after it.
        InitializeComponent();

        DisplayMap.PropertyChanged += DisplayMap_PropertyChanged;
    }


    protected override void OnSizeAllocated(double width, double height)
    {
        base.OnSizeAllocated(width, height);
    }

    /// <summary>
    /// Measures the view with the parent's current size as constraints and returns its desired
    /// width, or -1 when there is no view.
    /// </summary>
    private static double getWidth(Microsoft.Maui.Controls.Compatibility.RelativeLayout parent, Microsoft.Maui.Controls.View? view)
    {
        if (view == null)
        {
            return -1;
        }
        return view.Measure(parent.Width, parent.Height).Width;
    }

    /// <summary>
    /// Same as getWidth but returns the measured height, with -1 for a missing view.
    /// </summary>
    private static double getHeight(Microsoft.Maui.Controls.Compatibility.RelativeLayout parent, Microsoft.Maui.Controls.View? view)
    {
        if (view == null)
        {
            return -1;
        }
        return view.Measure(parent.Width, parent.Height).Height;
    }

    public Location MapCenterPosition
    {
        get => (Location)GetValue(MapCenterPositionProperty);
        set => SetValue(MapCenterPositionProperty, value);
    }

    private static void OnDisplayableMapElementsChanged(BindableObject bindable, object oldValue, object newValue)
    {
        if (bindable is not PassengerAppMap typedBindable) return;

        // The map is cleared before the null check, so assigning null removes every element that
        // was shown.
        typedBindable.DisplayMap?.MapElements?.Clear();

        if (newValue == null)
        {
            return;
        }

        var elements = newValue as ObservableCollection<DisplayableMapElement>;

        if (elements != null)
        {
            foreach (var element in elements)
            {
                typedBindable.DisplayMap?.MapElements?.Add(element.MapElement);
            }
        }
    }

    public ObservableCollection<DisplayableMapElement> DisplayableMapElements
    {
        get => (ObservableCollection<DisplayableMapElement>)GetValue(DisplayableMapElementsProperty);
        set => SetValue(DisplayableMapElementsProperty, value);
    }

    public ObservableCollection<PassengerAppMapPin> Pins
    {
        get => (ObservableCollection<PassengerAppMapPin>)GetValue(PinsProperty);
        set => SetValue(PinsProperty, value);
    }

    public Command<MapSpan> MapMovedCommand
    {
        get => (Command<MapSpan>)GetValue(MapMovedCommandProperty);
        set => SetValue(MapMovedCommandProperty, value);
    }

    public Command<Location> MapCenterChangedCommand
    {
        get => (Command<Location>)GetValue(MapCenterChangedCommandProperty);
        set => SetValue(MapCenterChangedCommandProperty, value);
    }

    public string PinImageSource
    {
        get => (string)GetValue(PinImageSourceProperty);
        set => SetValue(PinImageSourceProperty, value);
    }

    public bool IsPinVisible
    {
        get => (bool)GetValue(IsPinVisibleProperty);
        set => SetValue(IsPinVisibleProperty, value);
    }

    public bool IsAddressPredictionVisible
    {
        get => (bool)GetValue(IsAddressPredictionVisibleProperty);
        set => SetValue(IsAddressPredictionVisibleProperty, value);
    }

    public bool IsMapMoveAllowed
    {
        get => (bool)GetValue(IsMapMoveAllowedProperty);
        set => SetValue(IsMapMoveAllowedProperty, value);
    }

    private static void OnIsMapMoveAllowedChanged(BindableObject bindable, object oldValue, object newValue)
    {
        if (bindable is PassengerAppMap map && newValue is bool isMoveAllowed)
        {
            // AreZoomControlsVisible follows the move-allowed flag, and the custom map's zoom
            // control visibility is set from it whenever moving is switched on or off.
            map.AreZoomControlsVisible = isMoveAllowed;
            map.DisplayMap.SetZoomControlsVisibility(map.AreZoomControlsVisible);
        }
    }

    public bool AreZoomControlsVisible
    {
        get => (bool)GetValue(AreZoomControlsVisibleProperty);
        set => SetValue(AreZoomControlsVisibleProperty, value);
    }

    public string PredicterFromAddressString
    {
        get => (string)GetValue(PredicterFromAddressStringProperty);
        set => SetValue(PredicterFromAddressStringProperty, value);
    }

    /// <summary>
    /// Only a non-null MapSpan is applied. It is stored on DisplayMap and the map moves to it right
    /// away, so a null value keeps the current region.
    /// </summary>
    private static void OnCustomMapSpanChanged(BindableObject bindable, object oldValue, object newValue)
    {
        if (bindable is PassengerAppMap map)
        {
            if (newValue is MapSpan customMapSpan)
            {
                map.DisplayMap.CustomMapSpan = customMapSpan;
                map.DisplayMap.MoveToRegion(customMapSpan);
            }
        }
    }

    public MapSpan CustomMapSpan
    {
        get => (MapSpan)GetValue(CustomMapSpanProperty);
        set => SetValue(CustomMapSpanProperty, value);
    }

    public ObservableCollection<FromAddressPrediction> Predictions
    {
        get => (ObservableCollection<FromAddressPrediction>)GetValue(PredictionsProperty);
        set => SetValue(PredictionsProperty, value);
    }

    public Command PredicterFromAddressTappedCommand
    {
        get => (Command)GetValue(PredicterFromAddressTappedCommandProperty);
        set => SetValue(PredicterFromAddressTappedCommandProperty, value);
    }

    public FromAddressPrediction PredicterSelectedPrediction
    {
        get => (FromAddressPrediction)GetValue(PredicterSelectedPredictionProperty);
        set => SetValue(PredicterSelectedPredictionProperty, value);
    }

    public GridLength PredicterAddressBoxHeight
    {
        get => (GridLength)GetValue(PredicterAddressBoxHeightProperty);
        set => SetValue(PredicterAddressBoxHeightProperty, value);
    }

    public double PredicterListMaxHeight
    {
        get => (double)GetValue(PredicterListMaxHeightProperty);
        set => SetValue(PredicterListMaxHeightProperty, value);
    }

    public bool IsNativeMapUserLocationDisplayShow
    {
        get => (bool)GetValue(IsNativeMapUserLocationDisplayShowProperty);
        set => SetValue(IsNativeMapUserLocationDisplayShowProperty, value);
    }

    public double? MarginBottomRequest
    {
        get => (double?)GetValue(MarginBottomRequestProperty);
        set => SetValue(MarginBottomRequestProperty, value);
    }

    /// <summary>
    /// Replaces only the bottom margin. For example, a Margin of (0,10,0,0) with a request of 80
    /// becomes (0,10,0,80). Exceptions are logged rather than thrown.
    /// </summary>
    private static void OnMarginBottomRequestChanged(BindableObject bindable, object oldValue, object newValue)
    {
        try
        {
            if (bindable is not PassengerAppMap typedBindable) return;
            var oldMargin = oldValue as double?;
            var newMargin = newValue as double?;

            // An equal value, including null to null, changes nothing.
            if (oldMargin == newMargin) return;

            if (newMargin == null)
            {
                return;
            }

            Thickness oldThickness = typedBindable.Margin;
            // Left, top and right are kept from the current Margin, so margins set elsewhere
            // survive.
            typedBindable.Margin = new Thickness(oldThickness.Left, oldThickness.Top, oldThickness.Right, (double)newMargin);
        }
        catch (Exception e)
        {
            MobileLogger.Instance.LogException(e, $"{nameof(PassengerAppMap)} at {nameof(OnMarginBottomRequestChanged)}: Exception at setting new margin. oldValue {oldValue?.ToDebugString()}, newValue: {newValue?.ToDebugString()}");
        }
    }

    public bool UseServiceAreaMapSpan
    {
        get => (bool)GetValue(UseServiceAreaMapSpanProperty);
        set => SetValue(UseServiceAreaMapSpanProperty, value);
    }

    public bool IsMapVisibleDuringLoading
    {
        get => (bool)GetValue(IsMapVisibleDuringLoadingProperty);
        set => SetValue(IsMapVisibleDuringLoadingProperty, value);
    }

    public bool IsMapLoading
    {
        get => (bool)GetValue(IsMapLoadingProperty);
        set => SetValue(IsMapLoadingProperty, value);
    }

    public bool IsMapLoadingIndicatorEnabled
    {
        get => (bool)GetValue(IsMapLoadingIndicatorEnabledProperty);
        set => SetValue(IsMapLoadingIndicatorEnabledProperty, value);
    }

    public NavigateToUserPositionRequest NavigateToUserPositionRequest
    {
        get => (NavigateToUserPositionRequest)GetValue(NavigateToUserPositionRequestProperty);
        set => SetValue(NavigateToUserPositionRequestProperty, value);
    }

    /// <summary>
    /// Centers the map on request.Position while keeping the current zoom radius when a
    /// VisibleRegion exists, otherwise using DefaultUserLocationMapZoomDistanceInMeters.
    /// _viewModelRequestedPosition is not updated here, so the resulting region change goes through
    /// the normal debounce and command path.
    /// </summary>
    private static void OnNavigateToUserPositionRequestChanged(BindableObject bindable, object oldValue, object newValue)
    {
        if (bindable is PassengerAppMap map)
        {
            if (newValue is NavigateToUserPositionRequest request)
            {
                var distance = map.DisplayMap.VisibleRegion?.Radius ?? Distance.FromMeters(PassengerAppConstans.DefaultUserLocationMapZoomDistanceInMeters);

                map.DisplayMap.MoveToRegion(MapSpan.FromCenterAndRadius(request.Position, distance));
            }
        }
    }


    /// <summary>
    /// Moves the map to a position requested by the view model and records that position so the
    /// region change it causes is not reported back. If bindable is not a PassengerAppMap, the null
    /// dereference is caught and logged.
    /// </summary>
    private static void OnMapCenterPositionChanged(BindableObject bindable, object oldValue, object newValue)
    {
        try
        {
            var typedBindable = bindable as PassengerAppMap;

            // Null or non-Location values are ignored and the map stays where it is.
            if (newValue is not Location) return;
            var location = (Location)newValue;

            if (oldValue != null && oldValue is Location)
            {
                Location loc = (Location)oldValue;
                // An unchanged latitude and longitude is not re-applied, which avoids re-zooming
                // to the fixed radius when the same location is set again.
                if (loc.Latitude == location.Latitude && loc.Longitude == location.Longitude) return;
            }

            // This must be set before MoveToRegion, because the VisibleRegion change that follows
            // is checked against it in DisplayMap_PropertyChanged.
            typedBindable._viewModelRequestedPosition = location;

            typedBindable.DisplayMap.MoveToRegion(MapSpan.FromCenterAndRadius(location, Distance.FromMeters(PassengerAppConstans.MapZoomDistanceInMeters)));
        }
        catch (Exception e)
        {

            MobileLogger.Instance.LogException(e, $"{nameof(PassengerAppMap)} exception történt: Nem sikerült a {nameof(OnMapCenterPositionChanged)}. oldValue {oldValue?.ToDebugString()}, newValue: {newValue?.ToDebugString()}");
        }

    }

    /// <summary>
    /// Acts only on the switch from Ordering to Journey. It re-centers on the last position the
    /// view model requested, using the fixed zoom radius. Any other pair of modes, or values that
    /// are not MainScreenUIMode, leave the map untouched.
    /// </summary>
    private static void OnUIModeChanged(BindableObject bindable, object oldValue, object newValue)
    {
        try
        {
            var typedBindable = bindable as PassengerAppMap;

            if (oldValue is not PassengerAppEnumValues.MainScreenUIMode
                || newValue is not PassengerAppEnumValues.MainScreenUIMode) return;

            var oldUIMode = (PassengerAppEnumValues.MainScreenUIMode)oldValue;
            var newUIMode = (PassengerAppEnumValues.MainScreenUIMode)newValue;

            if (oldUIMode == PassengerAppEnumValues.MainScreenUIMode.Ordering && newUIMode == PassengerAppEnumValues.MainScreenUIMode.Journey)
            {
                typedBindable.DisplayMap.MoveToRegion(MapSpan.FromCenterAndRadius(typedBindable._viewModelRequestedPosition, Distance.FromMeters(PassengerAppConstans.MapZoomDistanceInMeters)));
                OnMapPinsChanged(typedBindable, null, null);
            }
        }
        catch (Exception e)
        {

            MobileLogger.Instance.LogException(e, $"{nameof(PassengerAppMap)} exception történt: Nem sikerült a {nameof(OnUIModeChanged)}. oldValue {oldValue?.ToDebugString()}, newValue: {newValue?.ToDebugString()}");
        }

    }

    /// <summary>
    /// Reacts only to VisibleRegion changes. Each one stamps the time and starts a one-second
    /// timer, and every timer runs its command method once. Only a timer that fires at least one
    /// second after the latest stamp acts. For example, changes at 0.0 s and 0.4 s start timers
    /// firing near 1.0 s and 1.4 s; the first finds less than a second since 0.4 s and does
    /// nothing, the second executes.
    /// </summary>
    void DisplayMap_PropertyChanged(object sender, System.ComponentModel.PropertyChangedEventArgs e)
    {
        try
        {
            var _customMap = sender as CustomMap;

            if (_customMap == null) return;

            if (e.PropertyName == nameof(Microsoft.Maui.Controls.Maps.Map.VisibleRegion))
            {
                // When the user taps the location icon there is a move and therefore a visible region changed
                // Therefore a check needs to be made if the visible region change was done by us (real GPS-location for example)
                // Or if it was originated by a user interaction
                if (Common.UIHelpers.GPSHelper.CalculateDistanceFromCoordinate(_customMap.VisibleRegion.Center.Latitude, _customMap.VisibleRegion.Center.Longitude, _viewModelRequestedPosition.Latitude, _viewModelRequestedPosition.Longitude) < 5)
                {
                    return;
                }

                _lastMapChange = DateTime.Now;
                Dispatcher.StartTimer(TimeSpan.FromSeconds(1), ExecuteMapMovedCommand);

                // With no VisibleRegion the center falls back to (0,0), which is then compared and
                // stored like any other center.
                double longitude = _customMap?.VisibleRegion?.Center.Longitude ?? 0;
                double latitude = _customMap?.VisibleRegion?.Center.Latitude ?? 0;

                // A separate timer runs for the center, so MapCenterChangedCommand fires only when
                // the center moved. A change that only alters the span still reaches
                // MapMovedCommand.
                if (_lastSetCenterPosition.Latitude != latitude
                    || _lastSetCenterPosition.Longitude != longitude)
                {
                    _lastMapCenterChange = DateTime.UtcNow;
                    _lastSetCenterPosition = new Location(latitude, longitude);
                    Dispatcher.StartTimer(TimeSpan.FromSeconds(1), ExecuteMapCenterChangedCommand);
                }
            }
        }
        catch (Exception ex)
        {

            MobileLogger.Instance.LogException(ex, $"{nameof(PassengerAppMap)} exception történt: Nem sikerült a {nameof(DisplayMap_PropertyChanged)}. PropertyChangedEventArgs: {e?.ToDebugString()}");
        }

    }

    /// <summary>
    /// Returning false stops the dispatcher timer after this single run, whether or not the command
    /// executed. The region passed is the one visible when the timer fires, not the one at the time
    /// of the change.
    /// </summary>
    bool ExecuteMapMovedCommand()
    {
        try
        {
            // A newer region change arrived within the last second, so the timer started by that
            // change will handle it.
            if (DateTime.Now < _lastMapChange.AddSeconds(1)) return false;

            if (MapMovedCommand == null || !MapMovedCommand.CanExecute(DisplayMap.VisibleRegion)) return false;

            MapMovedCommand.Execute(DisplayMap.VisibleRegion);
            return false;
        }
        catch (Exception ex)
        {

            MobileLogger.Instance.LogException(ex, $"{nameof(PassengerAppMap)} exception történt: Nem sikerült a ExecuteMapMovedCommand.");
            return false;
        }

    }

    /// <summary>
    /// Same debounce as ExecuteMapMovedCommand, but on the UTC timestamp. It passes
    /// _lastSetCenterPosition, which holds the latest center recorded by
    /// DisplayMap_PropertyChanged.
    /// </summary>
    bool ExecuteMapCenterChangedCommand()
    {
        try
        {
            if (DateTime.UtcNow < _lastMapCenterChange.AddSeconds(1)) return false;

            if (MapCenterChangedCommand == null) return false;

            if (!MapCenterChangedCommand.CanExecute(_lastSetCenterPosition)) return false;

            MapCenterChangedCommand.Execute(_lastSetCenterPosition);
            return false;
        }
        catch (Exception ex)
        {

            MobileLogger.Instance.LogException(ex, $"{nameof(PassengerAppMap)} exception történt: Nem sikerült a ExecuteMapCenterChangedCommand.");
            return false;
        }

    }

    /// <summary>
    /// Hands the collection to DisplayMap.CustomPins and rebuilds DisplayMap.Pins from it. Values
    /// that are not a pin collection, including null, leave the current pins unchanged. Like the
    /// map elements, the pins are copied only when the collection is assigned.
    /// </summary>
    private static void OnMapPinsChanged(BindableObject bindable, object? oldValue, object? newValue)
    {
        try
        {
            var typedBindable = bindable as PassengerAppMap;

            if (newValue is not ObservableCollection<PassengerAppMapPin>) return;

            var PassengerAppMapPins = (ObservableCollection<PassengerAppMapPin>)newValue;

            // CustomPins receives the same collection instance that is bound here, so DisplayMap
            // sees this control's pin objects directly.
            typedBindable.DisplayMap.CustomPins = PassengerAppMapPins;

            // Clearing first means pins from a previous collection do not stay on the map next to
            // the new ones.
            typedBindable.DisplayMap.Pins.Clear();
            foreach (var PassengerAppMapPin in PassengerAppMapPins)
            {
                typedBindable.DisplayMap.Pins.Add(PassengerAppMapPin);
            }
        }
        catch (Exception e)
        {

            MobileLogger.Instance.LogException(e, $"{nameof(PassengerAppMap)} exception történt: Nem sikerült a {nameof(OnMapPinsChanged)}. oldValue {oldValue?.ToDebugString()}, newValue: {newValue?.ToDebugString()}");
        }
    }


}
