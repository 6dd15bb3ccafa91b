/*
 * Drives a modal route planner in which the passenger fills a pickup and a destination address
 * from typed search text, favourite Home and Work places, recently ordered addresses or a map
 * picker. Initalize loads the incoming addresses, a callback and the user's position. Text changes
 * start per-field timers that run GetAutoCompleteResultsForAddress, and a picked suggestion may
 * need a place-details call before it becomes an address. LastFocusedAddressEntry decides which of
 * FromAddress and ToAddress a list or suggestion pick writes to and which recent list is shown. A
 * selection that leaves both addresses set closes the modal, and the callback gets them only if
 * _hasAnyAddressChanged was raised.
 */
using System.Collections.ObjectModel;
using System.Runtime.CompilerServices;

using QuateRen.PelraNex.Mobile.Common.Entities;
using QuateRen.PelraNex.Mobile.Common.Extensions;
using QuateRen.PelraNex.Mobile.Common.Interfaces;
using QuateRen.PelraNex.Mobile.Common.IOC;
using QuateRen.PelraNex.Mobile.Common.Logging;
using QuateRen.PelraNex.Mobile.Common.Timers;
using QuateRen.PelraNex.Mobile.Common.UIHelpers;
using QuateRen.PelraNex.Mobile.Common.ViewModels;
using QuateRen.PelraNex.Mobile.PassengerApp.Cache;
using QuateRen.PelraNex.Mobile.PassengerApp.Entites;
using QuateRen.PelraNex.Mobile.PassengerApp.Entites.ApiRequests;
using QuateRen.PelraNex.Mobile.PassengerApp.Entites.LocalDatabase;
using QuateRen.PelraNex.Mobile.PassengerApp.Extensions;
using QuateRen.PelraNex.Mobile.PassengerApp.Logic;
using QuateRen.PelraNex.Mobile.PassengerApp.Managers;
using QuateRen.PelraNex.Mobile.PassengerApp.Service;
using QuateRen.PelraNex.Mobile.PassengerApp.UIHelper;
using QuateRen.PelraNex.ServiceData.DTOs.CustomerRideOrderQuotations;
using QuateRen.PelraNex.Mobile.PassengerApp.Constans;

namespace QuateRen.PelraNex.Mobile.PassengerApp.ViewModels;

public class RoutePlannerViewModel : ViewModel
{
    /// <summary>
    /// Prefix put in front of log messages so they show which view model wrote them.
    /// </summary>
    private readonly string TAG = nameof(RoutePlannerViewModel);

    #region Local Resource Keys
    /// <summary>
    /// Translation key for the short toast shown at the top when a server call fails or throws; it
    /// is also passed as the message key when a list selection handler fails.
    /// </summary>
    private const string InternetErrorTryAgainKey = "InternetErrorTryAgain";
    /// <summary>
    /// Translation key handed to the runtime error handler when either map-selection callback
    /// throws.
    /// </summary>
    private const string RoutePlannerViewModelCouldNotSetToAddressKey = "RoutePlannerViewModelCouldNotSetToAddress";
    #endregion

    #region Fields & Properties

    #region Fields

    #region Commands
    /// <summary>
    /// Each command field is created on the first read of its public property through ??= and that
    /// same instance is returned afterwards, so bindings see one command per action.
    /// </summary>
    Command? _onBackButtonPressedCommand;

    Command? _onFromAddressSearchStringChangedCommand;

    Command? _onToAddressSearchStringChangedCommand;

    Command? _openFavouritePlacesModalCommand;

    Command? _selectAddressFromMapCommand;
    
    Command? _fromAddressFocusedCommand;

    Command? _toAddressFocusedCommand;

    Command<GeocodeResult>? _selectGeocodeResultCommand;

    #endregion

    private readonly CustomerOrderAPIService _customerOrderApiService;

    private readonly PassengerAppPreferenceCache _passengerPreferenceCache;

    private readonly IToastDisplayer _toastDisplayer;

    /// <summary>
    /// Guards _isAutoCompleting, _lastAutoCompletedAddress and _requestedAutoCompleteAddress, which
    /// overlapping autocomplete runs read and write together.
    /// </summary>
    private object _autoCompleteLock;
    /// <summary>
    /// True while one run of GetAutoCompleteResultsForAddress holds the right to call the server;
    /// it is claimed in CanInitiateAutoCompletion and released after each response or on an
    /// exception.
    /// </summary>
    private bool _isAutoCompleting;
    /// <summary>
    /// Text of the last search that got a response; null means the next requested text is searched
    /// even if it matches the previous one.
    /// </summary>
    private string? _lastAutoCompletedAddress;
    /// <summary>
    /// Newest search text waiting to be sent; a running request loop picks it up after its current
    /// call returns.
    /// </summary>
    private string? _requestedAutoCompleteAddress;

    /// <summary>
    /// Set by the public address setters and by a recent-address pick; CloseRoutePlannerModal calls
    /// the callback only when it is true, and Initalize resets it after loading the incoming
    /// addresses.
    /// </summary>
    private bool _hasAnyAddressChanged;
    /// <summary>
    /// Receives FromAddress and ToAddress when the modal closes after a change.
    /// </summary>
    private Action<UIAddress, UIAddress>? _callBackAction;

    /// <summary>
    /// Runs the From-field autocomplete once its timeout passes after OnSearchStringChanged starts
    /// it; the To timer below does the same for the destination.
    /// </summary>
    private readonly ConcurrencyTimer? _fromAddressAutoCompleteTimer;
    private readonly ConcurrencyTimer? _toAddressAutoCompleteTimer;
    /// <summary>
    /// Token sent with every autocomplete request and stored in each GeocodeResult, so a later
    /// place-details call uses the token of the search that produced the suggestion.
    /// </summary>
    private Guid _autoCompleteSessionToken;
    /// <summary>
    /// Started after each successful autocomplete response; its action replaces
    /// _autoCompleteSessionToken with a new Guid.
    /// </summary>
    private readonly ConcurrencyTimer _autoCompleteSessionTokenUpdateTimer;

    /// <summary>
    /// Position passed to the autocomplete API with each search; either value may be null when no
    /// position is known.
    /// </summary>
    private double? _lastKnownUserLocationLatitude;
    private double? _lastKnownUserLocationLongitude;

    /// <summary>
    /// Focus mode handed to Initalize; it is copied into FocusedEntryMode only after the view has
    /// appeared, in OnViewAppearing.
    /// </summary>
    private PassengerAppEnumValues.RoutePlannerFocusMode _requestedFocusMode;

    #endregion

    #region Backing Fields 
    /// <summary>
    /// Decides which of FromAddress and ToAddress a list or suggestion pick writes to, which map
    /// callback is used, and which recent address list is shown.
    /// </summary>
    PassengerAppEnumValues.LastFocusedAddressEntry _lastFocusedAddressEntry;
    UIAddress? _fromAddress;
    UIAddress? _toAddress;

    string? _fromAddressSearchString;

    string? _toAddressSearchString;

    ObservableCollection<UIFavouriteAddress>? _favouritePlacesToDisplay;

    /// <summary>
    /// Autocomplete suggestions for the field being typed; null while a search starts, when the
    /// text is blank or when the server returns none.
    /// </summary>
    ObservableCollection<GeocodeResult>? _geocodeResults;
    ObservableCollection<LastOrderedAddressItem>? _displayableLastOrderedAddresses;
    LastOrderedAddressItem? _selectedLastOrderedAddress;
    UIFavouriteAddress? _selectedFavouriteAddress;


    bool _isGeocoding;

    GeocodeResult? _selectedGeocodeResult;


    /// <summary>
    /// Bound focus target; it starts at None and takes _requestedFocusMode once the view appears.
    /// </summary>
    PassengerAppEnumValues.RoutePlannerFocusMode _focusedEntryMode = PassengerAppEnumValues.RoutePlannerFocusMode.None;

    #endregion

    #region Commands

    /// <summary>
    /// Command to back navigate on UI and close the Address selection modal.
    /// </summary>
    public Command BackButtonPressedCommand => _onBackButtonPressedCommand ??= new Command(() => CloseRoutePlannerModal());

    /// <summary>
    /// Does not read the text itself; it only starts the From timer, and the timer's action reads
    /// FromAddressSearchString when it runs.
    /// </summary>
    public Command OnFromAddressSearchStringChangedCommand => _onFromAddressSearchStringChangedCommand ??= new Command
        (
            execute: () => OnSearchStringChanged(PassengerAppEnumValues.GeocodeMode.From)
        );

    /// <summary>
    /// Destination counterpart of the From command: it only starts the To timer.
    /// </summary>
    public Command OnToAddressSearchStringChangedCommand => _onToAddressSearchStringChangedCommand ??= new Command
        (
            execute: () => OnSearchStringChanged(PassengerAppEnumValues.GeocodeMode.To)
        );

    /// <summary>
    /// Command to open the modal to add selecta favourite from favourites from modal.
    /// </summary>
    public Command OpenFavouritePlacesModalCommand => _openFavouritePlacesModalCommand ??=
        new Command
        (
            execute: () => new NotImplementedException("Action to execute must be set on RelayCommand."),
            canExecute: () => true
        );

    /// <summary>
    /// Command to open AddressSelectorViewModel to select address.
    /// </summary>
    public Command SelectAddressFromMapCommand => _selectAddressFromMapCommand ??= new Command
            (
                execute: OpenAddressSelectorMapOrNavigateBack
            );

    /// <summary>
    /// Records that the pickup entry got focus; because the setter refreshes the recent list on a
    /// change, moving focus between entries swaps the list shown.
    /// </summary>
    public Command FromAddressFocusedCommand => _fromAddressFocusedCommand ??= new Command(
        execute: () => LastFocusedAddressEntry = PassengerAppEnumValues.LastFocusedAddressEntry.From,
        canExecute: () => true
    );

    /// <summary>
    /// Records that the destination entry got focus, which makes the recent list show past
    /// destinations.
    /// </summary>
    public Command ToAddressFocusedCommand => _toAddressFocusedCommand ??= new Command(
        execute: () => LastFocusedAddressEntry = PassengerAppEnumValues.LastFocusedAddressEntry.To,
        canExecute: () => true
    );

    /// <summary>
    /// Command to handle the selected GeocodeResult by getting its address and setting it on ViewModel.
    /// </summary>
    public Command<GeocodeResult> SelectGeocodeResultCommand => _selectGeocodeResultCommand ??= new Command<GeocodeResult>(
            execute: result => SelectedGeocodeResult = result
        );

    #endregion

    #region Properties
    /// <summary>
    /// Only a real change, as reported by SetProperty, triggers the refresh of
    /// DisplayableLastOrderedAddresses, so setting the same entry again does no extra work.
    /// </summary>
    public PassengerAppEnumValues.LastFocusedAddressEntry LastFocusedAddressEntry
    {
        get => _lastFocusedAddressEntry;
        set
        {
            if (SetProperty(ref _lastFocusedAddressEntry, value))
            {
                UpdateLastOrderedAddressesByLastFocusedEntry();
            }
        }
    }
    /// <summary>
    /// Setting this always marks the route as changed, even when the new value equals the old one,
    /// and copies the display name into the search text, or null when the address is cleared.
    /// </summary>
    public UIAddress? FromAddress
    {
        get => _fromAddress;
        set
        {
            SetProperty(ref _fromAddress, value);
            _hasAnyAddressChanged = true;
            FromAddressSearchString = value?.DisplayName;
        }
    }

    /// <summary>
    /// Same as the FromAddress setter but leaves _hasAnyAddressChanged alone, so addresses handed
    /// in by Initalize do not count as a user change.
    /// </summary>
    private void SetFromAddressWithoutAddressChange(UIAddress? value)
    {
        SetProperty(ref _fromAddress, value);
        FromAddressSearchString = value?.DisplayName;
    }

    /// <summary>
    /// Mirrors FromAddress for the destination: it marks the route as changed and syncs
    /// ToAddressSearchString to the display name.
    /// </summary>
    public UIAddress? ToAddress
    {
        get => _toAddress;
        set
        {
            SetProperty(ref _toAddress, value);

            _hasAnyAddressChanged = true;

            ToAddressSearchString = value?.DisplayName;
        }
    }

    /// <summary>
    /// Loads the destination during Initalize without marking the route as changed.
    /// </summary>
    private void SetToAddressWithoutAddressChange(UIAddress? value)
    {
        SetProperty(ref _toAddress, value);
        ToAddressSearchString = value?.DisplayName;
    }

    public string? FromAddressSearchString
    {
        get => _fromAddressSearchString;
        set => SetProperty(ref _fromAddressSearchString, value);
    }

    public string? ToAddressSearchString
    {
        get => _toAddressSearchString;
        set => SetProperty(ref _toAddressSearchString, value);
    }

    /// <summary>
    /// Favourite places limited to Home and Work; null when the database returned null.
    /// </summary>
    public ObservableCollection<UIFavouriteAddress>? FavouritePlacesToDisplay
    {
        get => _favouritePlacesToDisplay;
        set => SetProperty(ref _favouritePlacesToDisplay, value);
    }

    public ObservableCollection<GeocodeResult>? GeocodeResults
    {
        get => _geocodeResults;
        set => SetProperty(ref _geocodeResults, value);
    }

    /// <summary>
    /// Recent addresses for the focused field; null when the cache holds none for it.
    /// </summary>
    public ObservableCollection<LastOrderedAddressItem>? DisplayableLastOrderedAddresses
    {
        get => _displayableLastOrderedAddresses;
        set => SetProperty(ref _displayableLastOrderedAddresses, value);
    }

    /// <summary>
    /// Setting a value runs OnLastOrderedAddressSelected; the handler sets null at its end, which
    /// runs it again and returns early after a warning.
    /// </summary>
    public LastOrderedAddressItem? SelectedLastOrderedAddress
    {
        get => _selectedLastOrderedAddress;
        set
        {
            SetProperty(ref _selectedLastOrderedAddress, value);
            OnLastOrderedAddressSelected();
        }
    }

    /// <summary>
    /// Setting a value runs OnFavouriteAddressSelected; the handler clears the property afterwards,
    /// which re-enters it with null and ends at the null check.
    /// </summary>
    public UIFavouriteAddress? SelectedFavouriteAddress
    {
        get => _selectedFavouriteAddress;
        set
        {
            SetProperty(ref _selectedFavouriteAddress, value);
            OnFavouriteAddressSelected();
        }
    }

    /// <summary>
    /// True while an autocomplete run is in progress, from its start until its finally block.
    /// </summary>
    public bool IsGeocoding
    {
        get => _isGeocoding;
        set => SetProperty(ref _isGeocoding, value);
    }

    /// <summary>
    /// Setting this starts HandleGeocodeResultSelect without awaiting it; a null value only reaches
    /// the early return there.
    /// </summary>
    public GeocodeResult? SelectedGeocodeResult
    {
        get => _selectedGeocodeResult;
        set
        {
            SetProperty(ref _selectedGeocodeResult, value);
            HandleGeocodeResultSelect(value);
        }
    }

    public PassengerAppEnumValues.RoutePlannerFocusMode FocusedEntryMode
    {
        get => _focusedEntryMode;
        set => SetProperty(ref _focusedEntryMode, value);
    }

    #endregion

    #endregion

    #region Constructors 

    /// <summary>
    /// Dependencies come from the Resolver and the MAUI DependencyService, so both must have them
    /// registered before the view model is created.
    /// </summary>
    public RoutePlannerViewModel()
    {
        // The lock object and the flag are set up before the timers exist, so every autocomplete
        // run finds them ready.
        _autoCompleteLock = new();
        _isAutoCompleting = false;

        _customerOrderApiService = Resolver.Resolve<CustomerOrderAPIService>();
        _passengerPreferenceCache = Resolver.Resolve<PassengerAppPreferenceCache>();

        _toastDisplayer = DependencyService.Get<IToastDisplayer>();

        // Both field timers share the threshold from PassengerAppConstans and differ only in the
        // GeocodeMode their action searches with.
        _fromAddressAutoCompleteTimer = new ConcurrencyTimer(
            timeout: TimeSpan.FromMilliseconds(PassengerAppConstans.RoutePlannerViewModelAutoCompleteThresholdInMilisec),
            action: () => GetAutoCompleteResultsForAddress(geocodeMode: PassengerAppEnumValues.GeocodeMode.From)
        );

        _toAddressAutoCompleteTimer = new ConcurrencyTimer(
            timeout: TimeSpan.FromMilliseconds(PassengerAppConstans.RoutePlannerViewModelAutoCompleteThresholdInMilisec),
            action: () => GetAutoCompleteResultsForAddress(geocodeMode: PassengerAppEnumValues.GeocodeMode.To)
        );

        // Uses AutoCompleteSessionTokenUpdateInterval as its timeout; its action only swaps the
        // session token.
        _autoCompleteSessionTokenUpdateTimer = new ConcurrencyTimer(
            timeout: TimeSpan.FromMilliseconds(PassengerAppConstans.AutoCompleteSessionTokenUpdateInterval),
            action: UpdateAutoCompleteSessionToken
        );
    }
    #endregion

    #region Public Methods

    /// <summary>
    /// Initalizes the ViewModel and locks the UI
    /// </summary>
    public async void Initalize
    (
        UIAddress? fromAddress,
        UIAddress? toAddress,
        Action<UIAddress, UIAddress> callBackAction,
        PassengerAppEnumValues.RoutePlannerFocusMode focusMode,
        double? lastKnownUserLocationLatitude,
        double? lastKnownUserLocationLongitude
    )
    {
        // Addresses are loaded first so the focus choice can test FromAddress; the change flag is
        // reset after that, then the callback, position, session token, favourites and recent list
        // follow. Callers cannot await this async void method.
        try
        {
            await LockUserInterfaceAsync();

            _requestedFocusMode = focusMode;

            SetFromAddressWithoutAddressChange(fromAddress);

            SetToAddressWithoutAddressChange(toAddress);

            // Focus starts on the pickup field when no pickup is known, otherwise on the
            // destination; for example, opening with a pickup set but no destination makes the
            // recent list show past destinations.
            if (FromAddress == null)
            {
                LastFocusedAddressEntry = PassengerAppEnumValues.LastFocusedAddressEntry.From;
            }
            else
            {
                LastFocusedAddressEntry = PassengerAppEnumValues.LastFocusedAddressEntry.To;
            }

            // Cleared after the addresses are loaded so the route counts as changed only through
            // later user actions; it also drops any value left from earlier use of this instance.
            _hasAnyAddressChanged = false;

            _callBackAction = callBackAction;

            _lastKnownUserLocationLatitude = lastKnownUserLocationLatitude;
            _lastKnownUserLocationLongitude = lastKnownUserLocationLongitude;

            // Each opening of the planner starts with a fresh autocomplete session token.
            UpdateAutoCompleteSessionToken();

            // Not awaited, so the favourites appear once the local database answers; exceptions
            // are caught and logged inside that method.
            _ = GetFavouritePlacesFromLocalDatabaseAsync();

            // Needed because the LastFocusedAddressEntry setter skips the refresh when the chosen
            // entry equals the current one, which would leave the list unfilled.
            UpdateLastOrderedAddressesByLastFocusedEntry();
        }
        finally
        {
            // Runs even when a step above throws, so the interface is released.
            UnlockUserInterfaceAsync();
        }
    }

    /// <summary>
    /// Called when the view appears. Requested focus mode is applied here.
    /// </summary>
    public override void OnViewAppearing()
    {
        base.OnViewAppearing();

        // Uses the dispatcher of the calling thread; when there is none, the requested focus is
        // never applied.
        Microsoft.Maui.Dispatching.IDispatcher? dispatcher = Microsoft.Maui.Dispatching.Dispatcher.GetForCurrentThread();

        if (dispatcher == null)
        {
            return;
        }

        // Waits one second before applying the focus, and returning false from the callback stops
        // the timer after this single run.
        dispatcher.StartTimer
        (
            TimeSpan.FromMilliseconds(1000),
            () =>
            {
                FocusedEntryMode = _requestedFocusMode;

                // Triggered only once
                return false;
            }
        );
    }
    #endregion

    #region Private Methods

    /// <summary>
    /// Hands the addresses back only when something changed and a callback was given, then pops the
    /// modal; failures go to the common runtime error handler with a navigation message key.
    /// </summary>
    private async void CloseRoutePlannerModal()
    {
        try
        {
            await LockUserInterfaceAsync();

            MobileLogger.Instance.LogInfo($"{TAG} at {nameof(CloseRoutePlannerModal)}: Closing RoutePlanner. {nameof(_hasAnyAddressChanged)}: {_hasAnyAddressChanged}");

            if (_hasAnyAddressChanged && _callBackAction != null)
            {
                // FromAddress and ToAddress are read at close time, so they carry whatever the
                // last selection left in them.
                _callBackAction(FromAddress, ToAddress);
            }

            // The modal is popped whether or not the callback ran.
            Navigation?.PopModalAsync();
        }
        catch (Exception exception)
        {
            CommonRuntimeErrorHandler.HandleRuntimeException
            (
                exception,
                $"{TAG} at {nameof(CloseRoutePlannerModal)}: Could not close modal, exception occured.",
                "RoutePlannerViewModelCouldNotNavigateBackwards"
            );
        }
        finally
        {
            UnlockUserInterfaceAsync();
        }
    }

    /// <summary>
    /// Reads the stored favourite places and passes them to SetDisplayableFavouritePlaces; an
    /// exception is logged and leaves the current favourites in place.
    /// </summary>
    private async Task GetFavouritePlacesFromLocalDatabaseAsync()
    {
        try
        {
            MobileLogger.Instance.LogInfo($"RoutePlannerViewModel at GetFavouritePlacesFromLocalDatabaseAsync: Getting favourite places from LocalDB");
            SetDisplayableFavouritePlaces(await PassengerLocalDatabaseManager.PassengerLocalDatabase.GetFavouritePlacesAsync());
        }
        catch (Exception exception)
        {
            MobileLogger.Instance.LogException(exception: exception, message: $"RoutePlannerViewModel at GetFavouritePlacesFromLocalDatabaseAsync: Could not get favourite places, exception occured");
        }
    }

    private void SetDisplayableFavouritePlaces(IEnumerable<FavouritePlaceLite>? favouritePlaces)
    {
        try
        {
            MobileLogger.Instance.LogInfo
            (
                @$"{TAG} at {nameof(SetDisplayableFavouritePlaces)}: Setting favourite places to display on ViewModel. {nameof(favouritePlaces)}: {favouritePlaces?.ToDebugString()}"
            );

            // A null source clears the bound list, while an empty source gives an empty list.
            if (favouritePlaces == null)
            {
                FavouritePlacesToDisplay = null;
                return;
            }

            // Only places typed Home or Work are kept, each turned into a UIFavouriteAddress; Type
            // is cast to FavouritePlaceType for the comparison.
            FavouritePlacesToDisplay = new ObservableCollection<UIFavouriteAddress>
            (
                favouritePlaces
                    .Where(z => (CommonMobileEnumValues.FavouritePlaceType)z.Type == CommonMobileEnumValues.FavouritePlaceType.Home || (CommonMobileEnumValues.FavouritePlaceType)z.Type == CommonMobileEnumValues.FavouritePlaceType.Work)
                    .Select(favouritePlaceModel => favouritePlaceModel.ToUIFavouriteAddress())
            );
        }
        catch (Exception exception)
        {
            MobileLogger.Instance.LogException(exception: exception, message: $"RoutePlannerViewModel at SetDisplayableFavouritePlaces: Could not set Displayable Favourite places, exception occured");
        }
    }

    /// <summary>
    /// Starts Geocoding timer.
    /// </summary>
    private void OnSearchStringChanged(PassengerAppEnumValues.GeocodeMode geocodeMode)
    {
        try
        {
            // Each mode starts its own timer, so typing in one field does not start a search for
            // the other; an unknown mode throws and is logged right here.
            switch (geocodeMode)
            {
                case PassengerAppEnumValues.GeocodeMode.From:
                    _fromAddressAutoCompleteTimer.Start();
                    break;
                case PassengerAppEnumValues.GeocodeMode.To:
                    _toAddressAutoCompleteTimer.Start();
                    break;
                default:
                    throw new ArgumentException($"Invalid {nameof(geocodeMode)}: {geocodeMode}");
            }
        }
        catch (Exception exception)
        {
            MobileLogger.Instance.LogException(exception: exception, message: $"{TAG} at {nameof(OnSearchStringChanged)}: Could not start autocomplete timers, exception occured. {nameof(geocodeMode)}: {geocodeMode}");
        }
    }

    /// <summary>
    /// A new Guid starts a new autocomplete session; suggestions already built keep the token they
    /// were created with.
    /// </summary>
    private void UpdateAutoCompleteSessionToken()
    {
        try
        {
            _autoCompleteSessionToken = Guid.NewGuid();
        }
        catch (Exception exception)
        {
            MobileLogger.Instance.LogException(exception: exception, message: $"RoutePlannerViewModel at UpdateAutoCompleteSessionToken: Could not update autocomplete session token, exception occured");
        }
    }


    /// <summary>
    /// Gets autocompletion results for address from back
    /// </summary>
    private async Task GetAutoCompleteResultsForAddress(PassengerAppEnumValues.GeocodeMode geocodeMode)
    {
        try
        {
            // IsGeocoding stays set for the whole call and is cleared in finally, and old
            // suggestions are removed at once so stale results cannot be picked while a new search
            // runs.
            IsGeocoding = true;
            GeocodeResults = null;

            switch (geocodeMode)
            {
                case PassengerAppEnumValues.GeocodeMode.From:
                    // Blank text clears the address itself, which also marks the route as changed
                    // and sets the search text to null, and no server call is made.
                    if (string.IsNullOrWhiteSpace(FromAddressSearchString))
                    {
                        MobileLogger.Instance.LogInfo($"{TAG} at {nameof(GetAutoCompleteResultsForAddress)}: {nameof(FromAddressSearchString)} was null or whitespace at geocoding address (Mode: {geocodeMode}), returning without server call");
                        FromAddress = null;
                        GeocodeResults = null;
                        return;
                    }
                    break;
                case PassengerAppEnumValues.GeocodeMode.To:
                    if (string.IsNullOrWhiteSpace(ToAddressSearchString))
                    {
                        MobileLogger.Instance.LogInfo($"{TAG} at {nameof(GetAutoCompleteResultsForAddress)}: {nameof(ToAddressSearchString)}  was null or whitespace at geocoding address (Mode: {geocodeMode}), returning without server call");
                        ToAddress = null;
                        GeocodeResults = null;
                        return;
                    }
                    break;
                default:
                    throw new Exception($"Unknown geocodemode: {geocodeMode}");
            }

            // Records the newest text to search for and forgets the last completed one, so the same
            // text can be searched again. A request already running picks it up on its next loop pass.
            lock (_autoCompleteLock)
            {
                _requestedAutoCompleteAddress = GetAddressSearchString(geocodeMode);
                _lastAutoCompletedAddress = null;
            }

            MobileLogger.Instance.LogInfo($"{TAG} at {nameof(GetAutoCompleteResultsForAddress)}: Geocoding started for searchstring {GetAddressSearchString(geocodeMode)}");

            // Wait untill there is no more requests than execute it
            while (CanInitiateAutoCompletion())
            {
                // Example: a first run searches "Main" and holds _isAutoCompleting; a second run
                // for "Main St" only stores its text, fails CanInitiateAutoCompletion and ends.
                // When "Main" returns, the first run records it as last completed, loops, sees
                // that "Main St" differs and searches it, then stops because last and requested
                // are equal.
                string? searchAddress;

                lock (_autoCompleteLock)
                {
                    // The text is copied under the lock into a local, so a newer request arriving
                    // during the await does not change what this pass sends.
                    searchAddress = _requestedAutoCompleteAddress;
                }

                // Sends the search text with the optional user position and the current session
                // token as a string.
                var autocompleteResponse = await _customerOrderApiService.GetAutoCompletePlaces
                (
                    searchAddress!,
                    _lastKnownUserLocationLatitude,
                    _lastKnownUserLocationLongitude,
                    _autoCompleteSessionToken.ToString()
                );

                if (APIResponseHandler.HandleApiResponseWithoutUserDialog(autocompleteResponse))
                {
                    // Each successful search starts the token timer, whose action later replaces
                    // the session token.
                    _autoCompleteSessionTokenUpdateTimer.Start();

                    // A successful but empty answer leaves the suggestions cleared.
                    if (autocompleteResponse.Results == null || autocompleteResponse.Results.Count == 0)
                    {
                        MobileLogger.Instance.LogInfo($"{TAG} at {nameof(GetAutoCompletePlaceDetails)}: The relevant addresses was null or 0 for SearchString: {searchAddress}.");
                        GeocodeResults = null;
                    }
                    else
                    {
                        MobileLogger.Instance.LogInfo($"{TAG} at {nameof(GetAutoCompleteResultsForAddress)}: The autocomplete results was {autocompleteResponse.Results?.Count} long for SearchString: {searchAddress}. Setting {nameof(GeocodeResults)} to display them on the view.");

                        // Each suggestion keeps the session token current at this point, which
                        // GetAutoCompletePlaceDetails passes on when the user picks a suggestion
                        // without an address.
                        GeocodeResults = new ObservableCollection<GeocodeResult>
                        (
                            autocompleteResponse.Results.Select
                            (
                                autoCompletePlaceInfo => new GeocodeResult(autoCompletePlaceInfo, _autoCompleteSessionToken.ToString())
                            )
                        );
                    }
                }
                else
                {
                    MobileLogger.Instance.LogDebug(TAG, "RoutePlannerViewModel at GetAutoCompleteResultsForAddress: The server responsded the call was not success");

                    // The loop still goes on after this; the failed text is recorded as completed
                    // below, so it is sent again only when a new run stores text.
                    _toastDisplayer.DisplayShortAtTopByTranslationKey(InternetErrorTryAgainKey);
                }

                // Written outside the lock. If the API call throws, the catch clears
                // _isAutoCompleting so later autocompletes can run.
                _isAutoCompleting = false;
                // Recording the sent text lets CanInitiateAutoCompletion end the loop when no
                // newer text arrived during the call.
                _lastAutoCompletedAddress = searchAddress;
            }
        }
        catch (Exception exception)
        {
            MobileLogger.Instance.LogException(exception: exception, message: $"{TAG} at {nameof(GetAutoCompleteResultsForAddress)}: Could not start autocompleting, exception occured. {nameof(geocodeMode)}: {geocodeMode}, {nameof(FromAddressSearchString)}: {FromAddressSearchString}, {nameof(ToAddressSearchString)}: {ToAddressSearchString}");
            // Releasing the claim here lets later searches run after an exception; the requested
            // and last texts stay as they were.
            lock (_autoCompleteLock)
            {
                _isAutoCompleting = false;
            }
            _toastDisplayer.DisplayShortAtTopByTranslationKey(InternetErrorTryAgainKey);
        }
        finally
        {
            // Also runs on the blank-text return and when this run could not claim the loop.
            IsGeocoding = false;
        }
    }

    /// <summary>
    /// The null-forgiving operators rely on the blank check made in
    /// GetAutoCompleteResultsForAddress before the text is read; any other mode throws.
    /// </summary>
    private string GetAddressSearchString(PassengerAppEnumValues.GeocodeMode geocodeMode) => 
        geocodeMode switch
        {
            PassengerAppEnumValues.GeocodeMode.From => FromAddressSearchString!,
            PassengerAppEnumValues.GeocodeMode.To => ToAddressSearchString!,
            _ => throw new ArgumentException($"The {nameof(geocodeMode)}={geocodeMode} not a valid value of type {typeof(PassengerAppEnumValues.GeocodeMode)}")
        };

    /// <summary>
    /// Checks and claims the loop in one locked step, so two runs cannot both see the flag clear
    /// and call the server at once.
    /// </summary>
    private bool CanInitiateAutoCompletion()
    {
        lock (_autoCompleteLock)
        {
            // AUTOCOMPLETE SHOULD NOT BE COMPLETED IF:
            // 1. The are processing an autocomplete request OR
            // 2. The user's last autocompleted request is the same as the requested autocomplete
            bool canAutocomplete = !_isAutoCompleting && _lastAutoCompletedAddress != _requestedAutoCompleteAddress;

            if (canAutocomplete)
            {
                _isAutoCompleting = true; // Flag the lock that we are processing an autocomplete request
            }

            return canAutocomplete;
        }
    }

    /// <summary>
    /// Acts as a back button when the pickup field is focused and no destination exists yet;
    /// otherwise it opens the map selector for the focused field with its current address and the
    /// matching callback.
    /// </summary>
    private async void OpenAddressSelectorMapOrNavigateBack()
    {
        try
        {
            await LockUserInterfaceAsync();

            MobileLogger.Instance.LogInfo($"{TAG} at {nameof(OpenAddressSelectorMapOrNavigateBack)}: Last focused entry was: {LastFocusedAddressEntry}");

            if (LastFocusedAddressEntry == PassengerAppEnumValues.LastFocusedAddressEntry.From)
            {
                // With the pickup focused and no destination, the modal closes instead of opening
                // the map.
                if (ToAddress == null)
                {
                    CloseRoutePlannerModal();
                    return;
                }
                else
                {
                    // Forward navigation
                    await Navigation?.PushModalAsync<AddressSelectorViewModel>
                    (
                            activateAction: (AddressSelectorViewModel vm, Page v) => vm.Initalize(OnFromAddressSelectedFromMap, FromAddress, PassengerAppEnumValues.GeocodeMode.From),
                            animated: true
                    );
                }
            }
            else
            {
                // Forward navigation
                await Navigation?.PushModalAsync<AddressSelectorViewModel>
                (
                        activateAction: (AddressSelectorViewModel vm, Page v) => vm.Initalize(OnToAddressSelectedFromMap, ToAddress, PassengerAppEnumValues.GeocodeMode.To),
                        animated: true
                );
            }
        }
        catch (Exception exception)
        {
            CommonRuntimeErrorHandler.HandleRuntimeException
            (
                exception,
                $"{TAG} at {nameof(OpenAddressSelectorMapOrNavigateBack)}: Could not navigate forward or backward, exception occured.",
                "RoutePlannerViewModelCouldNotOpenAddressSelector"
            );
        }
        finally
        {
            UnlockUserInterfaceAsync();
        }
    }

    /// <summary>
    /// Called by AddressSelectorViewModel with the chosen pickup; the setter marks the route as
    /// changed, and the modal closes at once when a destination also exists.
    /// </summary>
    private void OnFromAddressSelectedFromMap(UIAddress addressToSet)
    {
        try
        {
            MobileLogger.Instance.LogInfo($"{TAG} at {nameof(OnFromAddressSelectedFromMap)}: Address Selected on {nameof(AddressSelectorViewModel)}, setting {nameof(FromAddress)} to {addressToSet?.ToDebugString()}");

            FromAddress = addressToSet;

            if (ToAddress != null && FromAddress != null)
            {
                CloseRoutePlannerModal();
            }
        }
        catch (Exception exception)
        {
            CommonRuntimeErrorHandler.HandleRuntimeException
            (
                exception,
                $"{TAG} at {nameof(OnFromAddressSelectedFromMap)}: Could not navigate forward or backward, exception occured.",
                RoutePlannerViewModelCouldNotSetToAddressKey
            );
        }
    }

    /// <summary>
    /// Destination counterpart of OnFromAddressSelectedFromMap; it closes the modal once both
    /// addresses are set.
    /// </summary>
    private void OnToAddressSelectedFromMap(UIAddress addressToSet)
    {
        try
        {
            MobileLogger.Instance.LogInfo($"{TAG} at {nameof(OnToAddressSelectedFromMap)}: Address Selected on {nameof(AddressSelectorViewModel)}, setting {nameof(ToAddress)} to {addressToSet?.ToDebugString()}");

            ToAddress = addressToSet;

            if (ToAddress != null && FromAddress != null)
            {
                CloseRoutePlannerModal();
            }
        }
        catch (Exception exception)
        {
            CommonRuntimeErrorHandler.HandleRuntimeException
            (
                exception,
                $"{TAG} at {nameof(OnToAddressSelectedFromMap)}: Could not navigate forward or backward, exception occured.",
                RoutePlannerViewModelCouldNotSetToAddressKey
            );
        }
    }

    /// <summary>
    /// Handles geocoderesult
    /// </summary>
    private async void HandleGeocodeResultSelect(GeocodeResult? valueToSet)
    {
        // Locks the UI, then either uses the address the suggestion already carries or fetches one
        // by place ID; the result goes to the field named by LastFocusedAddressEntry.
        try
        {
            await LockUserInterfaceAsync();

            if (valueToSet == null)
            {
                // Method got called by resetting the property to null
                return;
            }

            MobileLogger.Instance.LogInfo($"{TAG} at {nameof(HandleGeocodeResultSelect)}: Selected geocode result: {valueToSet?.ToDebugString()}. {nameof(LastFocusedAddressEntry)}: {LastFocusedAddressEntry}");

            if (valueToSet.Address != null)
            {
                // Geocode contains address
                MobileLogger.Instance.LogInfo($"{TAG} at {nameof(HandleGeocodeResultSelect)}: The geocode result contained an address. Setting it. {nameof(valueToSet.Address)}: {valueToSet.Address?.ToDebugString()}");

                switch (LastFocusedAddressEntry)
                {
                    case PassengerAppEnumValues.LastFocusedAddressEntry.From:
                        // The helper may ask the user to choose a point of interest before
                        // building the UIAddress.
                        FromAddress = await PassengerAddressHelper.DisplayPointOfInterestChooserIfNeededAndMakeUIAddress(valueToSet.Address);
                        break;
                    case PassengerAppEnumValues.LastFocusedAddressEntry.To:
                        ToAddress = await PassengerAddressHelper.DisplayPointOfInterestChooserIfNeededAndMakeUIAddress(valueToSet.Address);
                        break;
                    default:
                        throw new ArgumentException($"Unknown value of {nameof(LastFocusedAddressEntry)}: {LastFocusedAddressEntry}");
                }

                // Closing here hands both addresses back; with one still missing, the modal stays
                // open for the other field.
                if (ToAddress != null && FromAddress != null)
                {
                    CloseRoutePlannerModal();
                    return;
                }
            }
            else
            {
                // Geocode does not contain address
                GetAutoCompletePlaceDetails(valueToSet);
            }
        }
        catch (Exception exception)
        {
            CommonRuntimeErrorHandler.HandleRuntimeException
            (
                exception,
                $"{TAG} at {nameof(HandleGeocodeResultSelect)}: Could not set Geocode result as Address, exception occured.",
                "RoutePlannerViewModelCouldNotSetAddressFromGeocode"
            );
        }
        finally
        {
            UnlockUserInterfaceAsync();
        }
    }

    /// <summary>
    /// Gets address from back for AutocompletePlaceID
    /// </summary>
    private async Task GetAutoCompletePlaceDetails(GeocodeResult autoCompleteResult)
    {
        // Turns a suggestion that has only a place ID into an address by calling GetPlaceDetails
        // with that ID and the session token stored in the suggestion, then fills the focused
        // field as HandleGeocodeResultSelect does.
        try
        {
            await LockUserInterfaceAsync();

            MobileLogger.Instance.LogInfo($"{TAG} at {nameof(GetAutoCompletePlaceDetails)}: {nameof(autoCompleteResult)}: {autoCompleteResult?.ToDebugString()}.");

            if (autoCompleteResult == null)
            {
                MobileLogger.Instance.LogWarning($"{TAG} at {nameof(GetAutoCompletePlaceDetails)}: The autoCompleteResult was null!.");
                return;
            }

            var autoCompleteResponse = await _customerOrderApiService.GetPlaceDetails
            (
                autoCompleteResult.AutoCompletePlaceID,
                autoCompleteResult.AutoCompleteSessionToken
            );

            // A failed response shows the retry toast and leaves both addresses unchanged; a
            // success without an address is logged and ignored.
            if (APIResponseHandler.HandleApiResponseWithoutUserDialog(autoCompleteResponse))
            {
                if (autoCompleteResponse.Address == null)
                {
                    MobileLogger.Instance.LogWarning($"{TAG} at {nameof(GetAutoCompletePlaceDetails)}: The Address was null!.");
                    return;
                }
                else
                {
                    MobileLogger.Instance.LogInfo($"{TAG} at {nameof(GetAutoCompletePlaceDetails)}: {nameof(autoCompleteResponse.Address)} got back: {autoCompleteResponse?.Address?.ToDebugString()}.");

                    switch (LastFocusedAddressEntry)
                    {
                        case PassengerAppEnumValues.LastFocusedAddressEntry.From:
                            FromAddress = await PassengerAddressHelper.DisplayPointOfInterestChooserIfNeededAndMakeUIAddress
                            (
                                selectedAddress: autoCompleteResponse.Address
                            );
                            break;
                        case PassengerAppEnumValues.LastFocusedAddressEntry.To:
                            ToAddress = await PassengerAddressHelper.DisplayPointOfInterestChooserIfNeededAndMakeUIAddress
                            (
                                selectedAddress: autoCompleteResponse.Address
                            );
                            break;
                        default:
                            throw new ArgumentException($"Unknown value of {nameof(LastFocusedAddressEntry)}: {LastFocusedAddressEntry}");
                    }

                    // Closes with both addresses; otherwise the user stays in the planner to fill
                    // the other field.
                    if (ToAddress != null && FromAddress != null)
                    {
                        CloseRoutePlannerModal();
                        return;
                    }
                }
            }
            else
            {
                _toastDisplayer.DisplayShortAtTopByTranslationKey(InternetErrorTryAgainKey);
            }
        }
        catch (Exception exception)
        {
            MobileLogger.Instance.LogException(exception: exception, message: $"{TAG} at {nameof(GetAutoCompletePlaceDetails)}: Could not get autocomplete place details, exception occured");
            _toastDisplayer.DisplayShortAtTopByTranslationKey(InternetErrorTryAgainKey);
        }
        finally
        {
            UnlockUserInterfaceAsync();
        }
    }

    /// <summary>
    /// Shows the cached recent pickups or destinations depending on the focused entry, copied with
    /// ToList before being wrapped for display.
    /// </summary>
    private void UpdateLastOrderedAddressesByLastFocusedEntry()
    {
        try
        {
            MobileLogger.Instance.LogInfo($"{TAG} at {nameof(UpdateLastOrderedAddressesByLastFocusedEntry)}: Updating last ordered addresses by last focused entry.");

            // Cleared first, so a field with no recent addresses shows nothing instead of the
            // other field's list.
            DisplayableLastOrderedAddresses = null;

            var lastOrderedAddress = LastFocusedAddressEntry switch
            {
                PassengerAppEnumValues.LastFocusedAddressEntry.From => _passengerPreferenceCache.LastOrderedAddressFroms?.ToList(),
                PassengerAppEnumValues.LastFocusedAddressEntry.To => _passengerPreferenceCache.LastOrderedAddressTos?.ToList(),
                _ => throw new Exception("Unknown LastFocusedEntryMode: " + LastFocusedAddressEntry.ToString())
            };

            if (lastOrderedAddress == null || lastOrderedAddress.Count == 0)
            {
                MobileLogger.Instance.LogDebug(TAG, $"{TAG} at {nameof(UpdateLastOrderedAddressesByLastFocusedEntry)}: There was no last ordered address for: " + LastFocusedAddressEntry);
                return;
            }

            // Each stored address is wrapped in a LastOrderedAddressItem for the bound list.
            DisplayableLastOrderedAddresses = new ObservableCollection<LastOrderedAddressItem>
            (
                (from address in lastOrderedAddress select new LastOrderedAddressItem(address)).ToList()
            );
        }
        catch (Exception exception)
        {
            MobileLogger.Instance.LogException(exception: exception, message: $"{TAG} at {nameof(UpdateLastOrderedAddressesByLastFocusedEntry)}: Could not update last ordered addresses by last focused entry, exception occured");
        }
    }

    /// <summary>
    /// Handles favourite address select
    /// </summary>
    private async void OnFavouriteAddressSelected()
    {
        // Reverse geocodes the favourite's coordinates into an address and writes it to the
        // focused field; the modal closes when both ends are set, and the selection is cleared
        // afterwards.
        try
        {
            await LockUserInterfaceAsync();

            if (SelectedFavouriteAddress == null)
            {
                MobileLogger.Instance.LogWarning($"{TAG} at {nameof(OnFavouriteAddressSelected)}: Selected favourite address was null!");
                return;
            }

            MobileLogger.Instance.LogInfo($"{TAG} at {nameof(OnFavouriteAddressSelected)}: Favourite place selected from list: {SelectedFavouriteAddress?.ToDebugString()}");

            var addressResult = await GeoLogic.ReverseGeocodeAddress(new Microsoft.Maui.Devices.Sensors.Location(SelectedFavouriteAddress.Address.Coordinates.Latitude, SelectedFavouriteAddress.Address.Coordinates.Longitude));

            // When reverse geocoding gives nothing, the field and the selection are left as they
            // are.
            if (addressResult == null)
            {
                return;
            }

            switch (LastFocusedAddressEntry)
            {
                case PassengerAppEnumValues.LastFocusedAddressEntry.From:
                    FromAddress = addressResult;
                    break;
                case PassengerAppEnumValues.LastFocusedAddressEntry.To:
                    ToAddress = addressResult;
                    break;
                default:
                    throw new Exception("Unknown LastFocusedEntryMode: " + LastFocusedAddressEntry.ToString());
            }

            if (ToAddress != null && FromAddress != null)
            {
                CloseRoutePlannerModal();
            }

            // Clearing re-enters the property setter, which runs this handler again with null and
            // stops at the null check.
            SelectedFavouriteAddress = null;
        }
        catch (Exception exception)
        {
            CommonRuntimeErrorHandler.HandleRuntimeException
            (
                exception,
                $"{TAG} at {nameof(OnFavouriteAddressSelected)}: Could not handle favourite address selection, exception occured",
                InternetErrorTryAgainKey
            );
        }
        finally
        {
            await UnlockUserInterfaceAsync();
        }
    }

    /// <summary>
    /// Handles last ordered address select
    /// </summary>
    private async void OnLastOrderedAddressSelected()
    {
        // Same flow as OnFavouriteAddressSelected for a recent address: reverse geocode its
        // coordinates, write the result to the focused field, close when both ends are set, then
        // clear the selection.
        try
        {
            await LockUserInterfaceAsync();

            if (SelectedLastOrderedAddress == null)
            {
                MobileLogger.Instance.LogWarning($"{TAG} at {nameof(OnLastOrderedAddressSelected)}: Selected last ordered address was null!");
                return;
            }

            MobileLogger.Instance.LogInfo($"{TAG} at {nameof(OnLastOrderedAddressSelected)}: Last ordered address selected from list: {SelectedLastOrderedAddress?.ToDebugString()}");

            var addressResult = await GeoLogic.ReverseGeocodeAddress(new Microsoft.Maui.Devices.Sensors.Location(SelectedLastOrderedAddress.Address.Coordinates.Latitude, SelectedLastOrderedAddress.Address.Coordinates.Longitude));

            // When reverse geocoding gives nothing, neither address nor the change flag is
            // touched.
            if (addressResult == null)
            {
                return;
            }

            _hasAnyAddressChanged = true;

            switch (LastFocusedAddressEntry)
            {
                case PassengerAppEnumValues.LastFocusedAddressEntry.From:
                    FromAddress = addressResult;
                    break;
                case PassengerAppEnumValues.LastFocusedAddressEntry.To:
                    ToAddress = addressResult;
                    break;
                default:
                    throw new Exception("Unknown LastFocusedEntryMode: " + LastFocusedAddressEntry.ToString());
            }

            if (ToAddress != null && FromAddress != null)
            {
                CloseRoutePlannerModal();
            }

            // Clearing re-enters the property setter, which runs this handler again with null and
            // stops at the null check.
            SelectedLastOrderedAddress = null;
        }
        catch (Exception exception)
        {
            CommonRuntimeErrorHandler.HandleRuntimeException
            (
                exception,
                $"{TAG} at {nameof(OnLastOrderedAddressSelected)}: Could not handle last ordered address selection, exception occured.",
                InternetErrorTryAgainKey
            );
        }
        finally
        {
            UnlockUserInterfaceAsync();
        }
    }

    #endregion
}
