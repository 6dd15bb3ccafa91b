/*
 * Runs an address search screen shown as a modal. Each change of the search text starts a timer,
 * and its callback sends the newest text to the order API for autocomplete suggestions, which are
 * then shown as a list. Picking a suggestion passes its address to the callback given to
 * Initalize, or first fetches place details, and then closes the modal. Picking on a map goes
 * through a second modal that reports back the same way. A GUID session token is sent with every
 * autocomplete request and stored in each result, so the details lookup reuses it; a second timer
 * replaces the token after successful responses.
 */
using QuateRen.PelraNex.Mobile.Common.Entities;
using QuateRen.PelraNex.Mobile.Common.Extensions;   
using QuateRen.PelraNex.Mobile.Common.Interfaces;
using QuateRen.PelraNex.Mobile.Common.IOC;
using QuateRen.PelraNex.Mobile.Common.Logging;
using QuateRen.PelraNex.Mobile.Common.Managers;
using QuateRen.PelraNex.Mobile.Common.Timers;
using QuateRen.PelraNex.Mobile.Common.UIHelpers;
using QuateRen.PelraNex.Mobile.Common.ViewModels;
using QuateRen.PelraNex.Mobile.PassengerApp.Entites;
using QuateRen.PelraNex.Mobile.PassengerApp.Entites.ApiResponses;
using QuateRen.PelraNex.Mobile.PassengerApp.Service;
using QuateRen.PelraNex.ServiceData.DTOs.Common;
using System.Collections.ObjectModel;
using QuateRen.PelraNex.Mobile.PassengerApp.Constans;

namespace QuateRen.PelraNex.Mobile.PassengerApp.ViewModels
{
    public class AutoCompleteSelectorViewModel : ViewModel
    {

        private Microsoft.Maui.Controls.Command? _onBackButtonPressedCommand;
        private Microsoft.Maui.Controls.Command? _searchAddressStringChangedCommand;
        /// <summary>
        /// The command only assigns SelectedGeocodeResult; that property's setter does all the
        /// selection work.
        /// </summary>
        private Microsoft.Maui.Controls.Command<GeocodeResult>? _selectGeocodeResultCommand;
        private Microsoft.Maui.Controls.Command? _selectFromMapCommand;
        private const string InternetErrorTryAgainKey = "InternetErrorTryAgain";
        private const string TAG = nameof(AutoCompleteSelectorViewModel);
        private readonly CustomerOrderAPIService _customerOrderAPIService;
        /// <summary>
        /// Receives the chosen address. It is set in Initalize and invoked from the suggestion
        /// path, the place details path and the map path, each of which tolerates it being null.
        /// </summary>
        private Action<AddressServiceArea?>? _callBackAction;
        /// <summary>
        /// Started by OnSearchAddressStringChanged; its callback runs AutoCompleteAddress, which
        /// reads SearchAddressString at that moment rather than the text from when the timer was
        /// started.
        /// </summary>
        private ConcurrencyTimer _autoCompleteTimer;
        /// <summary>
        /// Sent with autocomplete requests and copied into each GeocodeResult, so a later
        /// GetPlaceDetails call carries the same token as the search that produced the result.
        /// </summary>
        private Guid _autoCompleteSessionToken;
        private ConcurrencyTimer _autoCompleteSessionTokenUpdateTimer;
        private double? _lastKnownUserLocationLatitude;
        private double? _lastKnownUserLocationLongitude;
        /// <summary>
        /// Guards _isAutoCompleting, _requestedAutoCompleteAddress and _lastAutoCompletedAddress,
        /// which timer callbacks read and write together.
        /// </summary>
        private object _autoCompleteLock;
        private bool _isAutoCompleting;
        private string? _lastAutoCompletedAddress;
        private string? _requestedAutoCompleteAddress;
        /// <summary>
        /// Kept only so the map selector can open prefilled with the same address.
        /// </summary>
        private Address? _predefinedAddress;
        private IToastDisplayer _toastDisplayer;

        public Microsoft.Maui.Controls.Command OnBackButtonPressedCommand
        {
            get
            {
                return _onBackButtonPressedCommand ??= new Microsoft.Maui.Controls.Command(() => { OnBackButtonPressed(); });
            }
        }

        public Microsoft.Maui.Controls.Command SearchAddressStringChangedCommand
        {
            get
            {
                return _searchAddressStringChangedCommand ??= new Microsoft.Maui.Controls.Command(() => { OnSearchAddressStringChanged(); });
            }
        }

        public Microsoft.Maui.Controls.Command<GeocodeResult> SelectGeocodeResultCommand
        {
            get
            {
                return _selectGeocodeResultCommand ??= new Microsoft.Maui.Controls.Command<GeocodeResult>((GeocodeResult result) => { SelectedGeocodeResult = result; });
            }
        }

        public Microsoft.Maui.Controls.Command SelectFromMapCommand
        {
            get
            {
                return _selectFromMapCommand ??= new Microsoft.Maui.Controls.Command(() => { SelectAddressFromMap(); });
            }
        }

        public AutoCompleteSelectorViewModel()
        {
            _autoCompleteLock = new object();
            _isAutoCompleting = false;
            _customerOrderAPIService = Resolver.Resolve<CustomerOrderAPIService>();
            _autoCompleteTimer = new ConcurrencyTimer(TimeSpan.FromMilliseconds(PassengerAppConstans.AddressAutoCompleteViewModelAutoCompleteThresholdInMilisec), () => { AutoCompleteAddress(); });
            // Its callback only swaps in a new GUID; it is started after each successful
            // autocomplete response, not here.
            _autoCompleteSessionTokenUpdateTimer = new ConcurrencyTimer(TimeSpan.FromMilliseconds(PassengerAppConstans.AutoCompleteSessionTokenUpdateInterval), () => { UpdateAutoCompleteSessionToken(); });
            _toastDisplayer = DependencyService.Get<IToastDisplayer>();
        }

        /// <summary>
        /// Must run before the user searches: it sets the callback, the location bias sent with
        /// every request and the first session token.
        /// </summary>
        public async void Initalize(
            Action<AddressServiceArea?>? callBackAction,
            Address? predefinedAddress = null, 
            double? lastKnownUserLocationLatitude = null, 
            double? lastKnownUserLocationLongitude = null)
        {
            try
            {
                await LockUserInterfaceAsync();
                _callBackAction = callBackAction;
                if(predefinedAddress != null)
                {
                    _predefinedAddress = predefinedAddress;
                    // Example: with a predefined address, the search box opens showing its unified
                    // address string, and the same address is kept for the map selector.
                    _searchAddressString = predefinedAddress.GetUnifiedAddressStringFromAddress();
                    NotifyPropertyChanged(() => SearchAddressString);
                }
                _lastKnownUserLocationLatitude = lastKnownUserLocationLatitude;
                _lastKnownUserLocationLongitude = lastKnownUserLocationLongitude;
                // Each call gives the screen a fresh token, so results from a previous opening
                // don't share a token with this one.
                UpdateAutoCompleteSessionToken();
                // Shows the starting hint until the first search sets a result or a no-result
                // text.
                SearchStatusText = TranslationManager.InstanceInIOCContainer.GetTranslationByKeyForCurrentCulture("AddressAutoCompleteAddressInitText");
            }
            finally
            {
                UnlockUserInterfaceAsync();
            }
        }

        private void OnBackButtonPressed()
        {
            try
            {
                MobileLogger.Instance.LogInfo("AutoCompleteSelectorViewModel at OnBackButtonPressed: Back button pressed");
                CloseAutoCompleteSelectorModal();
            }
            catch(Exception ex)
            {
                CommonRuntimeErrorHandler.HandleRuntimeException(ex, "AutoCompleteSelectorViewModel at OnBackButtonPressed: Could not handle backbutton press, exception occured", "AddressAutoCompleteSelectorCouldNotClose");
            }
        }

        private void CloseAutoCompleteSelectorModal()
        {
            try
            {
                Navigation.PopModalAsync();
            }
            catch(Exception ex)
            {
                CommonRuntimeErrorHandler.HandleRuntimeException(ex, "AutoCompleteSelectorViewModel at CloseAutoCompleteSelectorModal: Could not close AutoComplete selector modal dialog, exception occured", "AddressAutoCompleteSelectorCouldNotClose");
            }
        }

        /// <summary>
        /// Only starts the timer; the request itself is made by AutoCompleteAddress when the timer
        /// fires.
        /// </summary>
        private void OnSearchAddressStringChanged()
        {
            try
            {
                _autoCompleteTimer.Start();
            }
            catch (Exception ex)
            {
                MobileLogger.Instance.LogException(ex, "AutoCompleteSelectorViewModel at OnSearchAddressStringChanged: Could not start autocomplete timer, exception occured");
            }
        }

        private void UpdateAutoCompleteSessionToken()
        {
            try
            {
                _autoCompleteSessionToken = Guid.NewGuid();
                MobileLogger.Instance.LogInfo($"{TAG} at {nameof(UpdateAutoCompleteSessionToken)}: Updated AutoComplete session token to: {_autoCompleteSessionToken}");
            }
            catch (Exception ex)
            {
                MobileLogger.Instance.LogException(ex, "AutoCompleteSelectorViewModel at UpdateAutoCompleteSessionToken: Could not update autocomplete session token, exception occured");
            }
        }

        /// <summary>
        /// Example: "Main" is requested and the call is awaiting. The user types "Main St" and the
        /// timer fires again. This second call records "Main St", clears the last text and finds
        /// the flag taken, so it ends. The first loop then finishes "Main", stores it as last, sees
        /// "Main" differs from "Main St", claims the flag and requests "Main St". After that
        /// request the last and requested texts match and the loop stops.
        /// </summary>
        private async Task AutoCompleteAddress()
        {
            bool claimedAutoCompletion = false;
            try
            {
                // Clears old suggestions before the empty check, so a blanked search box shows the
                // hint text and no stale list.
                GeocodeResults = null;
                IsGeocoding = true;
                // Returns before touching the shared request state; the finally still resets
                // IsGeocoding.
                if (string.IsNullOrWhiteSpace(SearchAddressString))
                {
                    SearchStatusText = TranslationManager.InstanceInIOCContainer.GetTranslationByKeyForCurrentCulture("AddressAutoCompleteAddressInitText");
                    return;
                }

                var geocodeIdentifier = Guid.NewGuid();
                var logger = MobileLogger.Instance;
                logger.LogInfo($"{TAG} at {nameof(AutoCompleteAddress)}: Geocoding started for searchstring {SearchAddressString}. Identifier: {geocodeIdentifier}");
                // Only the latest requested text is recorded here, and the last completed text is
                // forgotten so the same text can be searched again. Any running loop picks it up on
                // its next check instead of a second concurrent call being started.
                lock (_autoCompleteLock)
                {
                    _requestedAutoCompleteAddress = SearchAddressString;
                    _lastAutoCompletedAddress = null;
                }

                // Coalescing loop: only one request is in flight at a time. Text typed during a
                // call updates _requestedAutoCompleteAddress, and after the call the loop runs
                // again for the newest text. It stops once the last completed text equals the
                // requested one, so the loop never repeats a request for the same text.
                while (CanInitiateAutoCompletion())
                {
                    // Records that this call holds the flag, so the catch block clears only a flag
                    // that this call set.
                    claimedAutoCompletion = true;
                    string searchAddress;
                    lock (_autoCompleteLock)
                    {
                        // The text is copied under the lock, so text typed during the await can't
                        // change what gets stored as completed on the later line.
                        searchAddress = _requestedAutoCompleteAddress!;
                    }
                    var autoCompleteResponse = await _customerOrderAPIService.GetAutoCompletePlaces(searchAddress, _lastKnownUserLocationLatitude, _lastKnownUserLocationLongitude, _autoCompleteSessionToken.ToString());
                    if (APIResponseHandler.HandleApiResponseWithoutUserDialog(autoCompleteResponse))
                    {
                        // The token timer starts only after a successful response; a failed call
                        // leaves the current token in place.
                        _autoCompleteSessionTokenUpdateTimer.Start();
                        // An empty or null list is reported with a no-result status and leaves
                        // GeocodeResults null from the reset above.
                        if (autoCompleteResponse.Results == null || autoCompleteResponse.Results.Count == 0)
                        {
                            logger.LogInfo($"{TAG} at {nameof(AutoCompleteAddress)}: The relevant addresses was null or 0 for SearchString: {searchAddress}.");
                            SearchStatusText = TranslationManager.InstanceInIOCContainer.GetTranslationByKeyForCurrentCulture("AddressAutoCompleteAddressNoResult");
                        }
                        else
                        {
                            logger.LogInfo($"{TAG} at {nameof(AutoCompleteAddress)}: The autocomplete results was {autoCompleteResponse.Results?.Count} long for SearchString: {SearchAddressString} to display them on the view.");
                            // Each result is stamped with the current session token for the later
                            // place details request.
                            GeocodeResults = new ObservableCollection<GeocodeResult>(autoCompleteResponse.Results.Select(autoCompletePlaceInfo => new GeocodeResult(autoCompletePlaceInfo, _autoCompleteSessionToken.ToString())));
                        }
                    }
                    else
                    {
                        MobileLogger.Instance.LogDebug(TAG, $"{nameof(AutoCompleteSelectorViewModel)} at {nameof(AutoCompleteAddress)}: The server responsded the call was not success");
                        _toastDisplayer.DisplayShortAtTopByTranslationKey(InternetErrorTryAgainKey);
                    }

                    // Clearing the flag and then recording the completed text lets the loop
                    // condition either claim newer text or stop.
                    _isAutoCompleting = false;
                    _lastAutoCompletedAddress = searchAddress;
                    claimedAutoCompletion = false;
                }
            }
            catch (Exception ex)
            {
                // If the API call throws while this call holds the flag, the flag is released
                // under the lock so later timer callbacks can start requests again.
                if (claimedAutoCompletion)
                {
                    lock (_autoCompleteLock)
                    {
                        _isAutoCompleting = false;
                    }
                }
                MobileLogger.Instance.LogException(ex, $"{TAG} at {nameof(AutoCompleteAddress)}: Could not start geocoding, exception occured. {nameof(SearchAddressString)}: {SearchAddressString}");
                _toastDisplayer.DisplayShortAtTopByTranslationKey(InternetErrorTryAgainKey);
            }
            finally
            {
                IsGeocoding = false;
            }
        }

        private bool CanInitiateAutoCompletion()
        {
            lock (_autoCompleteLock)
            {
                // Checks the flag and claims it under the same lock, so two timer callbacks can't
                // both start a request. The flag is cleared at the end of a loop pass, or in the
                // catch block when the API call throws.
                bool canStart = !_isAutoCompleting && _lastAutoCompletedAddress != _requestedAutoCompleteAddress;
                if (canStart)
                {
                    _isAutoCompleting = true;
                }
                return canStart;
            }
        }

        /// <summary>
        /// Runs from the SelectedGeocodeResult setter on every assignment, including null, which
        /// returns at once. A result that already holds an address skips the network and closes the
        /// modal directly.
        /// </summary>
        private async void HandleGeocodeResultSelect()
        {
            try
            {
                await LockUserInterfaceAsync();
                if (SelectedGeocodeResult == null)
                {
                    return;
                }
                MobileLogger.Instance.LogInfo($"{TAG} at {nameof(HandleGeocodeResultSelect)}: Selected geocode result: {SelectedGeocodeResult?.ToDebugString()}.");
                if (SelectedGeocodeResult.Address != null)
                {
                    MobileLogger.Instance.LogInfo($"{TAG} at {nameof(HandleGeocodeResultSelect)}: The geocode result contained an address. Setting it. {nameof(Address)}: {SelectedGeocodeResult.Address?.ToDebugString()}");
                    if (_callBackAction != null)
                    {
                        _callBackAction(SelectedGeocodeResult.Address);
                    }
                    CloseAutoCompleteSelectorModal();
                }
                else
                {
                    // GetAutoCompletePlaceDetails does its own UI lock, details request, callback
                    // and closing of the modal.
                    GetAutoCompletePlaceDetails(SelectedGeocodeResult);
                }
            }
            catch (Exception ex)
            {
                CommonRuntimeErrorHandler.HandleRuntimeException(ex, "AutoCompleteSelectorViewModel at HandleGeocodeResultSelect: Could not set Geocode result as Address, exception occured.", "AutoCompleteSelectorViewModelCouldNotSetAddressFromGeocode");
            }
            finally
            {
                UnlockUserInterfaceAsync();
            }
        }

        /// <summary>
        /// Its finally unlocks the UI and closes the modal on every path: success, null input, null
        /// address, failed response or exception. So the selector doesn't stay open after a details
        /// lookup.
        /// </summary>
        private async Task GetAutoCompletePlaceDetails(GeocodeResult autoCompleteResult)
        {
            try
            {
                await LockUserInterfaceAsync();
                MobileLogger.Instance.LogInfo($"{TAG} at {nameof(GetAutoCompletePlaceDetails)}: {nameof(autoCompleteResult)}: {autoCompleteResult?.ToDebugString()}.");
                if (autoCompleteResult == null)
                {
                    MobileLogger.Instance.LogWarning($"{nameof(AutoCompleteSelectorViewModel)} at {nameof(GetAutoCompletePlaceDetails)}: The autoCompleteResult was null!.");
                    return;
                }

                // Uses the place ID and session token stored in the chosen result, not the view
                // model's current token.
                var getPlaceDetailsResult = await _customerOrderAPIService.GetPlaceDetails(autoCompleteResult.AutoCompletePlaceID, autoCompleteResult.AutoCompleteSessionToken);
                if (APIResponseHandler.HandleApiResponseWithoutUserDialog(getPlaceDetailsResult))
                {
                    if (getPlaceDetailsResult.Address == null)
                    {
                        MobileLogger.Instance.LogWarning($"{nameof(AutoCompleteSelectorViewModel)} at {nameof(GetAutoCompletePlaceDetails)}: The {nameof(Address)} was null!.");
                        return;
                    }
                    MobileLogger.Instance.LogInfo($"{TAG} at {nameof(GetAutoCompletePlaceDetails)}: {nameof(Address)} got back: {getPlaceDetailsResult.Address?.ToDebugString()}.");
                    // When no callback is set, the fetched address is logged and dropped, and the
                    // finally still closes the modal.
                    if (_callBackAction != null)
                    {
                        _callBackAction(getPlaceDetailsResult.Address);
                        return;
                    }
                }
                else
                {
                    _toastDisplayer.DisplayShortAtTopByTranslationKey(InternetErrorTryAgainKey);
                }
            }
            catch(Exception ex)
            {
                MobileLogger.Instance.LogException(ex, "AutoCompleteSelectorViewModel at GetAutoCompletePlaceDetails: Could not get autocomplete place details, exception occured");
                _toastDisplayer.DisplayShortAtTopByTranslationKey(InternetErrorTryAgainKey);
            }
            finally
            {
                UnlockUserInterfaceAsync();
                CloseAutoCompleteSelectorModal();
            }
        }

        private async Task SelectAddressFromMap()
        {
            try
            {
                MobileLogger.Instance.LogInfo("AutoCompleteSelectorViewModel at SelectAddressFromMap: User selects address from map");

                // Opens the map selector on top of this one, prefilled from _predefinedAddress
                // when present. Its result comes back through OnAddressSelectedFromMap.
                await Navigation.PushModalAsync<AddressSelectorViewModel>(
                    (vm, page) =>
                    {
                        vm.Initalize(OnAddressSelectedFromMap, _predefinedAddress != null? new UIAddress(_predefinedAddress): null);
                    },
                    true
                );
            }
            catch (Exception ex)
            {
                CommonRuntimeErrorHandler.HandleRuntimeException(ex, "AutoCompleteSelectorViewModel at SelectAddressFromMap: Could not open map for user selection, exception occured", "BirdieV2_AutoCompleteSelector_ChooseFromMap_Error");
            }
        }

        /// <summary>
        /// Converts the map's UIAddress to AddressServiceArea so the caller gets the same type as
        /// from the suggestion path. A null address returns before the callback and leaves this
        /// selector open.
        /// </summary>
        private void OnAddressSelectedFromMap(UIAddress? address)
        {
            try
            {
                MobileLogger.Instance.LogInfo("AutoCompleteSelectorViewModel at OnAddressSelectedFromMap: Address selected from map.");
                if (address == null)
                {
                    return;
                }
                _callBackAction?.Invoke(address.ToAddressServiceArea());

                CloseAutoCompleteSelectorModal();
            }
            catch (Exception ex)
            {
                CommonRuntimeErrorHandler.HandleRuntimeException(ex, "AutoCompleteSelectorViewModel at OnAddressSelectedFromMap: Could not set address from map, exception occured", "BirdieV2_AutoCompleteSelector_ChooseFromMap_Error");
            }
        }

        #region Properties

        public string? SearchStatusText 
        { get => _searchStatusText;
            set 
            {
                SetProperty(ref _searchStatusText, value);
            } 
        }
        /// <summary>
        /// The setter only stores and notifies; searches start from
        /// SearchAddressStringChangedCommand, not from this property.
        /// </summary>
        public string? SearchAddressString { get => _searchAddressString;
            set
            {
                SetProperty(ref _searchAddressString, value);
            }
        }
        
        /// <summary>
        /// Set to null at the start of each autocomplete pass and replaced with a new collection,
        /// not filled item by item.
        /// </summary>
        public ObservableCollection<GeocodeResult>? GeocodeResults 
        { 
            get => _geocodeResults; 
            set
            {
                SetProperty(ref _geocodeResults, value);
            }
        }
        /// <summary>
        /// True while an autocomplete pass runs; AutoCompleteAddress resets it in its finally, even
        /// on the empty-text return.
        /// </summary>
        public bool IsGeocoding 
        { get => _isGeocoding; 
            set
            {
                SetProperty(ref _isGeocoding, value);
            }
        }
        /// <summary>
        /// HandleGeocodeResultSelect runs after every assignment, whatever SetProperty does with
        /// the value.
        /// </summary>
        public GeocodeResult? SelectedGeocodeResult 
        { get => _selectedGeocodeResult; 
            set
            {
                SetProperty(ref _selectedGeocodeResult, value);
                HandleGeocodeResultSelect();
            }
        }


        private string? _searchStatusText;
        private string? _searchAddressString;
        private ObservableCollection<GeocodeResult>? _geocodeResults;
        private bool _isGeocoding;
        private GeocodeResult? _selectedGeocodeResult;
        #endregion
    }

    /// <summary>
    /// A plain holder for one car type option: a selection flag, a label, enabled and disabled
    /// image sources, and fare and time text. Its auto-properties raise no change notifications, so
    /// bound views don't see later changes.
    /// </summary>
    public class ExampleCarTypeSelectorItem
    {
        public bool IsSelected { get; set; }
        public string? TypeString { get; set; }
        public string? EnabledImageSource { get; set; }
        public string? DisabledImageSource { get; set; }
        public string? FareOfferString { get; set; }
        public string? TimeOfferString { get; set; }
    }
}
