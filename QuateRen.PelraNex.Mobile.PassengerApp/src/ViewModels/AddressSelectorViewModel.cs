/*
 * Drives a modal address picker over a map. Initalize takes a result callback, an optional
 * starting address and a direction. It centers the map on that address, or else on the last known
 * user location or the cached default center. Map moves arrive through OnMapMovedCommand, are
 * filtered by distance and a time window, and feed ReverseGeocodeAddress. That method merges
 * overlapping requests under a lock so that one caller runs the server calls in turn and the
 * newest requested position is geocoded last. Setting SelectedAddress also refreshes the search
 * text and the UI mode, and confirming hands SelectedAddress to the callback and closes the modal.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using QuateRen.PelraNex.Mobile.Common.Exceptions;
using QuateRen.PelraNex.Mobile.Common.Extensions;
using QuateRen.PelraNex.Mobile.Common.Interfaces;
using QuateRen.PelraNex.Mobile.Common.IOC;
using QuateRen.PelraNex.Mobile.Common.Logging;
using QuateRen.PelraNex.Mobile.Common.UIHelpers;
using QuateRen.PelraNex.Mobile.Common.Managers;
using QuateRen.PelraNex.Mobile.Common.ViewModels;
using QuateRen.PelraNex.Mobile.PassengerApp.Cache;
using QuateRen.PelraNex.Mobile.PassengerApp.Entites;
using QuateRen.PelraNex.Mobile.PassengerApp.Entites.ApiResponses;
using static QuateRen.PelraNex.Mobile.PassengerApp.Entites.PassengerAppEnumValues;
using QuateRen.PelraNex.Mobile.PassengerApp.Service;
using QuateRen.PelraNex.Mobile.PassengerApp.UIHelper;
using QuateRen.PelraNex.ServiceData.DTOs.Common;
using Microsoft.Maui.Controls;
using Mopups.Services;
using Location = Microsoft.Maui.Devices.Sensors.Location;
using QuateRen.PelraNex.Mobile.PassengerApp.Constans;

namespace QuateRen.PelraNex.Mobile.PassengerApp.ViewModels;

public class AddressSelectorViewModel : ViewModel
{
    #region Properties

    public string HeaderTitle
    {
        get => _headerTitle;
        set => SetProperty(ref _headerTitle, value);
    }

    public AddressSelectorViewUIMode UIMode
    {
        get => _uiMode;
        set => SetProperty(ref _uiMode, value);
    }

    /// <summary>
    /// A nullable direction; null means Initalize was called without one and the generic title is
    /// shown.
    /// </summary>
    public GeocodeMode? AddressSelectionDirection
    {
        get => _addressSelectionDirection;
        set
        {
            SetProperty(ref _addressSelectionDirection, value);
            // PinImageSource is computed from the direction and has no setter of its own, so its
            // change must be raised here for bindings to refresh.
            NotifyPropertyChanged(() => PinImageSource);
        }
    }

    /// <summary>
    /// GetValueOrDefault turns a null direction into the enum's default value, so only an explicit
    /// To picks the first image and every other value, null included, picks the second.
    /// </summary>
    public string PinImageSource => AddressSelectionDirection.GetValueOrDefault() == GeocodeMode.To
        ? "indulo_pont_midsize_green"
        : "indulo_pont_midsize_yellow";

    public string SearchAddressString
    {
        get => _searchAddressString;
        set => SetProperty(ref _searchAddressString, value);
    }

    public UIAddress SelectedAddress
    {
        get => _selectedAddress;
        // Besides storing the address, the setter copies its display name into the search box and
        // re-evaluates the service-area UI mode; a null value clears the search text but leaves
        // the UI mode unchanged.
        set
        {
            SetProperty(ref _selectedAddress, value);
            SearchAddressString = value?.DisplayName;
            ChangeUIModeToNoServiceAreaIfNeeded(value);
        }
    }

    /// <summary>
    /// Each command is created on first access and cached in its backing field, so bindings always
    /// receive the same instance.
    /// </summary>
    public Command SelectAddressCommandCommand => _selectAddressCommand ??= new Command(AddressSelected);
    private Command _selectAddressCommand;

    public Command<Microsoft.Maui.Maps.MapSpan> OnMapMovedCommand => _onMapMovedCommand ??= new Command<Microsoft.Maui.Maps.MapSpan>(OnMapMoved);
    private Command<Microsoft.Maui.Maps.MapSpan> _onMapMovedCommand;

    public Command OpenAddressTyperCommand => _openAddressTyperCommand ??= new Command(OpenAddressTyperPage);
    private Command _openAddressTyperCommand;

    public Location MapCenterPosition
    {
        get => _mapCenterPosition;
        set => SetProperty(ref _mapCenterPosition, value);
    }

    /// <summary>
    /// Backing out pops the modal without invoking the callback, so the caller receives no address
    /// on this path.
    /// </summary>
    public Command BackButtonPressedCommand => _onBackButtonPressedCommand ??= new Command(() => Navigation?.PopModalAsync(true));
    private Command _onBackButtonPressedCommand;

    public bool IsGeocoding
    {
        get => _isGeocoding;
        set => SetProperty(ref _isGeocoding, value);
    }

    #endregion

    #region Fields

    /// <summary>
    /// Translation key for the short toast shown whenever reverse geocoding fails or returns
    /// nothing.
    /// </summary>
    private const string GeocodeErrorKey = "GeocodeError";

    /// <summary>
    /// Stored by Initalize and invoked only from CloseAddressSelectorModal with the current
    /// SelectedAddress.
    /// </summary>
    private Action<UIAddress> _callBackAction;
    /// <summary>
    /// Position of the most recently finished reverse geocode; OnMapMoved measures distance from
    /// it, and the geocode loop keeps running while it differs from _requestedPositionToGeocode.
    /// </summary>
    private Location _lastReverseGeocodedPosition = new(-1, -1);
    /// <summary>
    /// Newest position any caller asked to geocode; it is overwritten by each request, so
    /// intermediate positions can be skipped.
    /// </summary>
    private Location _requestedPositionToGeocode = new(-1, -1);
    /// <summary>
    /// Start of the time window OnMapMoved uses to ignore map moves.
    /// </summary>
    private DateTime _lastMapMoveRequested = DateTime.MinValue;
    /// <summary>
    /// Busy flag for the geocode loop: it is set only inside CanInitiateReverseGeocoding under the
    /// lock and cleared by the loop owner after each iteration, on an empty result or on an
    /// exception.
    /// </summary>
    private bool _isReverseGeocoding = false;

    private readonly CustomerOrderAPIService _customerOrderApiService;
    private readonly Cache.PassengerAppPreferenceCache _passengerAppPreferenceCache;
    private readonly LocationManager _locationManager;
    private readonly IToastDisplayer _toastDisplayer;

    private string _headerTitle;
    private AddressSelectorViewUIMode _uiMode;
    private GeocodeMode? _addressSelectionDirection;
    private string _searchAddressString;
    private UIAddress _selectedAddress;
    private Location _mapCenterPosition;
    private bool _isGeocoding;
    /// <summary>
    /// Guards the check-and-claim of _isReverseGeocoding and the reads and writes of
    /// _requestedPositionToGeocode.
    /// </summary>
    private object _reverseGeocodingLock = new object();

    #endregion

    #region Ctors

    /// <summary>
    /// Services are pulled from the IOC resolver and DependencyService rather than injected, and
    /// the screen starts in normal address-selecting mode.
    /// </summary>
    public AddressSelectorViewModel()
    {
        UIMode = AddressSelectorViewUIMode.AddressSelecting;
        _passengerAppPreferenceCache = Resolver.Resolve<Cache.PassengerAppPreferenceCache>();
        _customerOrderApiService = Resolver.Resolve<CustomerOrderAPIService>();
        _locationManager = Resolver.Resolve<LocationManager>();
        _toastDisplayer = DependencyService.Get<IToastDisplayer>();
    }

    #endregion

    #region Methods

    /// <summary>
    /// async void, so callers cannot await it; the UI is locked for the setup and released in the
    /// finally block even if a step throws.
    /// </summary>
    public async void Initalize(Action<UIAddress> callBackAction, UIAddress predefinedAddress, GeocodeMode? direction = null)
    {
        try
        {
            await LockUserInterfaceAsync();

            MobileLogger.Instance.LogInfo($"{nameof(AddressSelectorViewModel)} at {nameof(Initalize)}: Initalizing {nameof(AddressSelectorViewModel)}. CallBackAction: {callBackAction}, PredefinedAddress: {predefinedAddress}");

            _callBackAction = callBackAction;
            AddressSelectionDirection = direction;

            // The header text is chosen by direction: From and To each have their own translation
            // key, and any other value or no direction falls back to the generic title.
            if (direction.HasValue)
                switch (direction.Value)
                {
                    case (GeocodeMode.From):

                        HeaderTitle = TranslationManager.InstanceInIOCContainer.GetTranslationByKeyForCurrentCulture("AddressSelectorTitleFrom");

                        break;
                    case (GeocodeMode.To):

                        HeaderTitle = TranslationManager.InstanceInIOCContainer.GetTranslationByKeyForCurrentCulture("AddressSelectorTitleTo");

                        break;
                    default:
                        HeaderTitle = TranslationManager.InstanceInIOCContainer.GetTranslationByKeyForCurrentCulture("BirdieV2_AddressSelector_GenericTitle");
                        break;
                }
            else
            {
                HeaderTitle = TranslationManager.InstanceInIOCContainer.GetTranslationByKeyForCurrentCulture("BirdieV2_AddressSelector_GenericTitle");
            }

            // A supplied address becomes the selection at once and the map centers on its
            // coordinates, with no reverse geocode for it.
            if (predefinedAddress is not null)
            {
                SelectedAddress = predefinedAddress;
                MoveMapCenterTo(predefinedAddress);
            }
            else
            {
                // Started without being awaited, so the finally block unlocks the UI while the
                // location lookup may still be running.
                MoveMapCenterToUserLocationOrDefaultLocation();
            }
        }
        finally
        {
            UnlockUserInterfaceAsync();
        }
    }

    private void CloseAddressSelectorModal()
    {
        try
        {
            MobileLogger.Instance.LogInfo($"{nameof(AddressSelectorViewModel)} at {nameof(CloseAddressSelectorModal)}: Closing Address selector modal");

            if (_callBackAction is not null)
            {
                MobileLogger.Instance.LogInfo($"{nameof(AddressSelectorViewModel)} at {nameof(CloseAddressSelectorModal)}: Invoking CallBackAction.");
                _callBackAction(SelectedAddress);
            }

            Navigation?.PopModalAsync(true);
        }
        catch (Exception exception)
        {
            MobileLogger.Instance.LogException(exception, $"{nameof(AddressSelectorViewModel)} at {nameof(CloseAddressSelectorModal)}: Could not close AddressSelectorModal, exception occured");
        }
    }

    private async Task MoveMapCenterToUserLocationOrDefaultLocation()
    {
        try
        {
            // The lookup is awaited before SelectedAddress is checked, so an address chosen
            // meanwhile wins and the map is not moved away from it.
            Location usersLocation = await _locationManager.GetLastKnownLocation();

            if (SelectedAddress is not null)
            {
                MobileLogger.Instance.LogInfo($"{nameof(AddressSelectorViewModel)} at {nameof(MoveMapCenterToUserLocationOrDefaultLocation)}: An address is already selected, while this task was getting the users location. Discarding the setting the default or the users location.");
                return;
            }

            // Both branches center the map and request a reverse geocode for the same point, so a
            // starting address is filled in even before the user moves the map.
            if (usersLocation is not null)
            {
                MobileLogger.Instance.LogInfo($"{nameof(AddressSelectorViewModel)} at {nameof(MoveMapCenterToUserLocationOrDefaultLocation)}: The users location was available. Moving the map to the users location: {usersLocation?.Latitude}, {usersLocation.Longitude}");
                MoveMapCenterTo(new GPSCoord(usersLocation.Latitude, usersLocation.Longitude));
                ReverseGeocodeAddress(new Location(usersLocation.Latitude, usersLocation.Longitude));
            }
            else
            {
                MobileLogger.Instance.LogInfo($"{nameof(AddressSelectorViewModel)} at {nameof(MoveMapCenterToUserLocationOrDefaultLocation)}: The users location was unavailable. Moving the map to the servicearea's default location: {_passengerAppPreferenceCache.DefaultMapCenterCoordinateLatitude}, {_passengerAppPreferenceCache.DefaultMapCenterCoordinateLongitude}");
                MoveMapCenterTo(new GPSCoord(_passengerAppPreferenceCache.DefaultMapCenterCoordinateLatitude, _passengerAppPreferenceCache.DefaultMapCenterCoordinateLongitude));
                ReverseGeocodeAddress(new Location(_passengerAppPreferenceCache.DefaultMapCenterCoordinateLatitude, _passengerAppPreferenceCache.DefaultMapCenterCoordinateLongitude));
            }
        }
        catch (Exception exception)
        {
            MobileLogger.Instance.LogException(exception, $"{nameof(AddressSelectorViewModel)} at {nameof(MoveMapCenterToUserLocationOrDefaultLocation)}: Could not move to the default, neither the users location, exception occured.");
        }
    }

    private void ChangeUIModeToNoServiceAreaIfNeeded(UIAddress addressToSet)
    {
        try
        {
            // A null address exits early, keeping whatever UI mode is current.
            if (addressToSet is null)
            {
                return;
            }

            // An address without a service area id is treated as outside the served area; any
            // non-null id returns to normal selecting mode.
            if (addressToSet.ServiceAreaId is null)
            {
                ChangeUIMode(AddressSelectorViewUIMode.OutOfServiceArea);
            }
            else
            {
                ChangeUIMode(AddressSelectorViewUIMode.AddressSelecting);
            }
        }
        catch (Exception exception)
        {
            MobileLogger.Instance.LogException(exception, $"{nameof(AddressSelectorViewModel)} at {nameof(ChangeUIModeToNoServiceAreaIfNeeded)}: Could not change uiMode by Address, exception occured");
        }
    }

    private void ChangeUIMode(AddressSelectorViewUIMode uiModeToSet)
    {
        try
        {
            // Setting the same mode again is skipped, so the log records only real transitions.
            if (UIMode == uiModeToSet)
            {
                return;
            }

            MobileLogger.Instance.LogInfo($"{nameof(AddressSelectorViewModel)} at {nameof(ChangeUIMode)}: Changing ui mode to: {uiModeToSet}");
            UIMode = uiModeToSet;
        }
        catch (Exception exception)
        {
            MobileLogger.Instance.LogException(exception, $"{nameof(AddressSelectorViewModel)} at {nameof(ChangeUIMode)}: Could not change UImode to: {uiModeToSet}");
        }
    }

    private void MoveMapCenterTo(UIAddress addressTo)
    {
        // Addresses without an underlying Address have no coordinates to move to and are ignored.
        if (addressTo is null || addressTo.Address is null)
        {
            return;
        }

        MoveMapCenterTo(addressTo.Address.Coordinates);
    }

    private void MoveMapCenterTo(GPSCoord positionTo)
    {
        try
        {
            if (positionTo is null)
            {
                return;
            }

            MobileLogger.Instance.LogInfo($"{nameof(AddressSelectorViewModel)} at {nameof(MoveMapCenterTo)}: Moving map center position to: {positionTo?.Latitude},{positionTo?.Longitude}");

            // A new Location is assigned each time, so the binding sees a changed value even for
            // the same coordinates.
            MapCenterPosition = new Location(positionTo.Latitude, positionTo.Longitude);
        }
        catch (Exception exception)
        {
            MobileLogger.Instance.LogException(exception, $"{nameof(AddressSelectorViewModel)} at {nameof(MoveMapCenterTo)}: Could not move mapcenter position to {positionTo?.Latitude} {positionTo?.Longitude}");
        }
    }

    private async void AddressSelected()
    {
        try
        {
            await LockUserInterfaceAsync();

            // With nothing selected, an alert is shown and the modal stays open; the finally block
            // still unlocks the UI.
            if (SelectedAddress == null)
            {
                Common.UIHelpers.DialogHelper.DisplayAlertDialog(
                    TranslationManager.InstanceInIOCContainer.GetTranslationByKeyForCurrentCulture("AddressSelectorViewModelCouldNotselectAddressErrorTitle"),
                    TranslationManager.InstanceInIOCContainer.GetTranslationByKeyForCurrentCulture("AddressSelectorViewModelCouldNotselectAddressErrorBody"),
                    TranslationManager.InstanceInIOCContainer.GetTranslationByKeyForCurrentCulture("OK"));

                return;
            }

            MobileLogger.Instance.LogInfo($"{nameof(AddressSelectorViewModel)} at {nameof(AddressSelected)}: Address selected: {SelectedAddress?.ToDebugString()}");

            // The callback runs before the modal is popped; CloseAddressSelectorModal logs its own
            // failures and does not rethrow them.
            CloseAddressSelectorModal();
        }
        catch (Exception exception)
        {
            MobileLogger.Instance.LogException(exception, $"{nameof(AddressSelectorViewModel)} at {nameof(MoveMapCenterTo)}: Could not invoke CallBackAction! {_callBackAction}");

            Common.UIHelpers.DialogHelper.DisplayAlertDialog(
                TranslationManager.InstanceInIOCContainer.GetTranslationByKeyForCurrentCulture("AddressSelectorViewModelCouldNotselectAddressErrorTitle"),
                TranslationManager.InstanceInIOCContainer.GetTranslationByKeyForCurrentCulture("AddressSelectorViewModelCouldNotselectAddressErrorBody"),
                TranslationManager.InstanceInIOCContainer.GetTranslationByKeyForCurrentCulture("OK"));
        }
        finally
        {
            UnlockUserInterfaceAsync();
        }
    }

    private void OnMapMoved(Microsoft.Maui.Maps.MapSpan newMapSpan)
    {
        try
        {
            if (newMapSpan is null)
            {
                MobileLogger.Instance.LogWarning($"{nameof(AddressSelectorViewModel)} at {nameof(OnMapMoved)}: The newMapSpan was null. Cancelling reverse geocode");
                return;
            }

            // A center fewer than 10 units (as CalculateDistanceFromCoordinate measures) from the
            // last geocoded position is treated as the same place and triggers no request.
            if (newMapSpan.Center.CalculateDistanceFromCoordinate(_lastReverseGeocodedPosition) < 10)
            {
                return;
            }

            // Moves are ignored while the current time lies strictly between _lastMapMoveRequested
            // plus the lower constant and plus the higher constant, both in milliseconds.
            if (_lastMapMoveRequested.AddMilliseconds(PassengerAppConstans.GeocodingReverseLastMoveRequestedLowerTimeIncrementerInMilisec) < DateTime.Now && DateTime.Now < _lastMapMoveRequested.AddMilliseconds(PassengerAppConstans.GeocodingReverseLastMoveRequestedHigherTimeIncrementerInMilisec))
            {
                return;
            }

            // Not awaited; ReverseGeocodeAddress catches and reports its own errors.
            ReverseGeocodeAddress(newMapSpan.Center);
        }
        catch (Exception exception)
        {
            MobileLogger.Instance.LogException(exception, $"{nameof(AddressSelectorViewModel)} at {nameof(OnMapMoved)}: Could not start reverse geocode on map moved, exception occured");
        }
    }

    private async Task ReverseGeocodeAddress(Location positionToReverseGeocode)
    {
        // True only for the call that claimed the busy flag and ran the loop; only that call
        // clears IsGeocoding and the flag in the catch and finally blocks.
        bool isEnteredGeocoding = false;
        try
        {
            if (positionToReverseGeocode is null)
            {
                MobileLogger.Instance.LogWarning($"{nameof(AddressSelectorViewModel)} at {nameof(ReverseGeocodeAddress)}: The positionToReverseGeocode was null. Cancelling reverse geocode");
                return;
            }

            // Recording the request happens even when another call is already geocoding, so that
            // call's loop picks up this newer position.
            lock (_reverseGeocodingLock)
            {
                this._requestedPositionToGeocode = positionToReverseGeocode;
            }

            var currentReverseGeocodeIdentifier = Guid.NewGuid();

            MobileLogger.Instance.LogInfo($"{nameof(AddressSelectorViewModel)} at {nameof(ReverseGeocodeAddress)}: Starting reverse geocode with Position: {positionToReverseGeocode.Latitude}, {positionToReverseGeocode.Longitude}. {nameof(currentReverseGeocodeIdentifier)}={currentReverseGeocodeIdentifier}");

            // Set by every caller, but cleared only by the loop owner, so a call that finds the
            // loop busy leaves the indicator on for the owner to turn off.
            IsGeocoding = true;

            // Example: call A starts geocoding P1, then call B records P2 while A awaits the
            // server. B finds the flag set and exits. A finishes P1 with last = P1, the check sees
            // P1 differs from P2, and A geocodes P2 as well.
            while (CanInitiateReverseGeocoding())
            {
                MobileLogger.Instance.LogInfo($"{nameof(AddressSelectorViewModel)} at {nameof(ReverseGeocodeAddress)}: Entered geocoding critical section {nameof(currentReverseGeocodeIdentifier)}={currentReverseGeocodeIdentifier}");
                isEnteredGeocoding = true;

                Location toReverseGeocode;
                // The position is re-read on each pass, so each iteration geocodes the newest
                // request rather than the one this call was given.
                lock (_reverseGeocodingLock)
                {
                    toReverseGeocode = this._requestedPositionToGeocode;
                }

                GeocodeAPIResponse response = await _customerOrderApiService.GeocodeReverseGeocode(null, toReverseGeocode.Latitude, toReverseGeocode.Longitude, true);

                if (APIResponseHandler.HandleApiResponseWithoutUserDialog(response))
                {
                    // On an empty result the flag is cleared and the loop exits without updating
                    // _lastReverseGeocodedPosition, so a later request for the same spot is tried
                    // again; the finally block still clears IsGeocoding.
                    if (response.Addresses == null || response.Addresses.Count == 0)
                    {
                        MobileLogger.Instance.LogWarning($"{nameof(AddressSelectorViewModel)} at {nameof(ReverseGeocodeAddress)}: The server responded with no result for: {positionToReverseGeocode.ToDebugString()}");
                        _toastDisplayer.DisplayShortByTranslationKey(GeocodeErrorKey);
                        _isReverseGeocoding = false;
                        return;
                    }

                    _lastReverseGeocodedPosition = new Location(response.Addresses[0].Coordinates.Latitude, response.Addresses[0].Coordinates.Longitude);
                    MobileLogger.Instance.LogInfo($"{nameof(AddressSelectorViewModel)} at {nameof(ReverseGeocodeAddress)}: Reverse geocode got back the following address: [{response.Addresses[0].GetUnifiedAddressStringFromAddress()}] for: {positionToReverseGeocode.Latitude} , {positionToReverseGeocode.Longitude}");

                    // Awaited, and may show a point-of-interest chooser before the address becomes
                    // the selection, which in turn updates the search text and UI mode.
                    SelectedAddress = await PassengerAddressHelper.DisplayPointOfInterestChooserIfNeededAndMakeUIAddress(response.Addresses[0]);
                }
                else
                {
                    // A failed API response leaves SelectedAddress unchanged and only shows the
                    // toast; the loop then continues as after a success.
                    _toastDisplayer.DisplayShortByTranslationKey(GeocodeErrorKey);
                }

                _isReverseGeocoding = false;

                //The lastreverse geocoded position only updated when the response is back from server because it could cause out of service area false positives if done asyncronously
                _lastReverseGeocodedPosition = toReverseGeocode;
            }
        }
        catch (Exception exception)
        {
            MobileLogger.Instance.LogException(exception, $"{nameof(AddressSelectorViewModel)} at {nameof(ReverseGeocodeAddress)}: Exception occured at reversegeocoding address. Latitude: {positionToReverseGeocode.Latitude}, Longitude: {positionToReverseGeocode.Longitude}");
            _toastDisplayer.DisplayShortByTranslationKey(GeocodeErrorKey);

            // A call that never claimed the flag must not clear it, or it would free the loop
            // while the owner is still running.
            if (isEnteredGeocoding)
            {
                _isReverseGeocoding = false;
            }
        }
        finally
        {
            if (isEnteredGeocoding)
            {
                IsGeocoding = false;
            }
        }
    }

    /// <summary>
    /// Checks and claims the busy flag in one locked step, so two callers can never both start the
    /// loop.
    /// </summary>
    private bool CanInitiateReverseGeocoding()
    {
        lock (_reverseGeocodingLock)
        {
            // Geocoding is needed only when no loop is running and the last finished position
            // differs from the newest request; after the final request is processed the two match
            // and the loop ends.
            bool canInitiateGeocoding = !_isReverseGeocoding && _lastReverseGeocodedPosition != _requestedPositionToGeocode;

            if (canInitiateGeocoding)
            {
                _isReverseGeocoding = true;
            }

            return canInitiateGeocoding;
        }
    }

    private void OpenAddressTyperPage()
    {
        try
        {
        }
        catch (Exception exception)
        {
            // Failures go to the shared runtime error handler with a translation key for the
            // message shown to the user.
            Common.UIHelpers.CommonRuntimeErrorHandler.HandleRuntimeException(exception, $"{nameof(AddressSelectorViewModel)} at {nameof(OpenAddressTyperPage)}: Exception occured at opening AddressTyper.", "ErrorMessageOnOpenAddressTyper");
        }
    }

    #endregion
}
