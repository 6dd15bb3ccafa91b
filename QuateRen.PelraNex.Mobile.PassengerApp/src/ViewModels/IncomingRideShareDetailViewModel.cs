/*
 * Backs a modal page that shows one pending ride fare-sharing invitation and lets the passenger
 * accept or decline it. Initalize stores the invitation id. Subscribe then starts
 * GetIncomingRideShareDetails, which fetches the details for that id, copies them into bindable
 * properties and passes the endpoints and recorded GPS path to DrawMapElementsAndPinsOnMapByRoute,
 * which builds pins, a route line and a map span. The accept and decline commands send the same
 * stored id to the service and, when the response handler reports success, pop the modal and call
 * CustomerRideLogic.RefreshRideShare. Setters for dates, fares and addresses also update or
 * announce their derived display strings. Each operation locks the user interface while it runs
 * and routes exceptions to CommonRuntimeErrorHandler with a translation key.
 */
using CommunityToolkit.Maui.Views;
using QuateRen.PelraNex.Data.Common;
using static QuateRen.PelraNex.Mobile.Common.Entities.CommonMobileEnumValues;
using QuateRen.PelraNex.Mobile.Common.IOC;
using QuateRen.PelraNex.Mobile.Common.Logging;
using QuateRen.PelraNex.Mobile.Common.Managers;
using QuateRen.PelraNex.Mobile.Common.UIHelpers;
using QuateRen.PelraNex.Mobile.Common.ViewModels;
using QuateRen.PelraNex.Mobile.PassengerApp.Entites;
using QuateRen.PelraNex.Mobile.PassengerApp.Entites.ApiResponses;
using QuateRen.PelraNex.Mobile.PassengerApp.Logic;
using QuateRen.PelraNex.Mobile.PassengerApp.Service;
using QuateRen.PelraNex.Mobile.PassengerApp.UIHelper;
using QuateRen.PelraNex.ServiceData.DTOs.Common;
using Microsoft.Maui.Maps;
using System.Collections.ObjectModel;

namespace QuateRen.PelraNex.Mobile.PassengerApp.ViewModels
{
    /// <summary>
    /// Data flows one way: the server response fills the properties, and the properties feed the
    /// derived strings and map collections. The only other service calls are accept and decline,
    /// both keyed by _rideShareId.
    /// </summary>
    public class IncomingRideShareDetailViewModel : ViewModel
    {
        #region Commands

        /// <summary>
        /// Each command is created on the first read of its property and cached in the backing
        /// field, so repeated reads by a binding get the same instance.
        /// </summary>
        private Command? _onBackButtonPressedCommand;
        public Command OnBackButtonPressedCommand
        {
            get
            {
                return _onBackButtonPressedCommand
                    ?? (_onBackButtonPressedCommand = new Command(() =>
                    {
                        OnBackButtonPressed();
                    }));
            }
        }

        /// <summary>
        /// Runs AcceptRideShareInvitation, which is async void, so execution returns to the command
        /// at that method's first await. No CanExecute check is defined.
        /// </summary>
        private Command? _acceptRideShareInvitationCommand;
        public Command AcceptRideShareInvitationCommand
        {
            get
            {
                return _acceptRideShareInvitationCommand
                    ?? (_acceptRideShareInvitationCommand = new Command(() =>
                    {
                        AcceptRideShareInvitation();
                    }));
            }
        }

        /// <summary>
        /// Same shape as the accept command. Both pass _rideShareId and differ only in the service
        /// call and the log and error texts.
        /// </summary>
        private Command? _declineRideShareInvitationCommand;
        public Command DeclineRideShareInvitationCommand
        {
            get
            {
                return _declineRideShareInvitationCommand
                    ?? (_declineRideShareInvitationCommand = new Command(() =>
                    {
                        DeclineRideShareInvitation();
                    }));
            }
        }

        #endregion Commands

        #region Services
        /// <summary>
        /// Resolved in the constructor and used for the detail fetch and for both the accept and
        /// decline calls.
        /// </summary>
        private readonly CustomerOrderAPIService _customerOrderAPIService;
        #endregion Services

        #region Variables
        #endregion Variables

        #region Properties
        /// <summary>
        /// Stays -1 until Initalize stores the real invitation id. A fetch, accept or decline that
        /// runs before then passes -1 to the service.
        /// </summary>
        private long _rideShareId = -1;

        private string _inviterName;
        public string InviterName
        {
            get { return _inviterName; }
            set
            {
                SetProperty(ref _inviterName, value);
            }
        }

        private string _rideSerialNumber;
        public string RideSerialNumber
        {
            get { return _rideSerialNumber; }
            set
            {
                SetProperty(ref _rideSerialNumber, value);
            }
        }

        private Address _fromAddress;
        public Address FromAddress
        {
            get { return _fromAddress; }
            set
            {
                SetProperty(ref _fromAddress, value);
                // Assigning an address also recomputes FromAddressString through AddressHelper, so
                // the display string does not need to be set separately.
                this.FromAddressString = AddressHelper.GetAreaAndStreetAndNumberString(value);
            }
        }

        private DateTime? _fromAddressArrivalDate;
        public DateTime? FromAddressArrivalDate
        {
            get { return _fromAddressArrivalDate; }
            set
            {
                SetProperty(ref _fromAddressArrivalDate, value);
                // FromAddressArrivalDateString has no setter or backing field, so the change must
                // be announced here for bound labels to refresh.
                NotifyPropertyChanged(() => FromAddressArrivalDateString);
            }
        }
        public string? FromAddressArrivalDateString
        {
            get
            {
                if (FromAddressArrivalDate.HasValue)
                {
                    DateTime toReturn = FromAddressArrivalDate.Value;
                    // Converts to device local time before formatting. A value of 13:05 with Kind
                    // Utc or Unspecified shows as 15:05 on a device at UTC+2; a value already of
                    // Kind Local is kept as is.
                    toReturn = toReturn.ToLocalTime();

                    return toReturn.ToString("HH:mm");
                }

                // Returns null rather than an empty string when no time is set.
                return null;
            }
        }

        private Address _toAddress;
        public Address ToAddress
        {
            get { return _toAddress; }
            set
            {
                SetProperty(ref _toAddress, value);
                this.ToAddressString = AddressHelper.GetAreaAndStreetAndNumberString(value);
            }
        }

        private DateTime? _toAddressArrivalDate;
        public DateTime? ToAddressArrivalDate
        {
            get { return _toAddressArrivalDate; }
            set
            {
                SetProperty(ref _toAddressArrivalDate, value);
                // Same notification pattern as FromAddressArrivalDate, for the drop-off time
                // string.
                NotifyPropertyChanged(() => ToAddressArrivalDateString);
            }
        }
        public string? ToAddressArrivalDateString
        {
            get
            {
                // Same local-time conversion and HH:mm format as FromAddressArrivalDateString.
                if (ToAddressArrivalDate.HasValue)
                {
                    DateTime toReturn = ToAddressArrivalDate.Value;
                    toReturn = toReturn.ToLocalTime();

                    return toReturn.ToString("HH:mm");
                }

                return null;
            }
        }

        /// <summary>
        /// Written only by the FromAddress setter in this class. Its content comes from
        /// AddressHelper.GetAreaAndStreetAndNumberString.
        /// </summary>
        private string _fromAddressString;
        public string FromAddressString
        {
            get { return _fromAddressString; }
            set
            {
                SetProperty(ref _fromAddressString, value);
            }
        }

        private string _toAddressString;
        public string ToAddressString
        {
            get { return _toAddressString; }
            set
            {
                SetProperty(ref _toAddressString, value);
            }
        }

        /// <summary>
        /// Not nullable, so before the details load it holds default(DateTime), and
        /// RideAcceptDateString formats that value.
        /// </summary>
        private DateTime _rideAcceptDate;
        public DateTime RideAcceptDate
        {
            get { return _rideAcceptDate; }
            set
            {
                SetProperty(ref _rideAcceptDate, value);
                NotifyPropertyChanged(() => RideAcceptDateString);
            }
        }
        public string RideAcceptDateString
        {
            get
            {
                DateTime toReturn = RideAcceptDate;
                toReturn = toReturn.ToLocalTime();

                // Produces a four-digit year, then two-digit month and day, each followed by a dot
                // and a space, then 24-hour hours and minutes in local time.
                return toReturn.ToString("yyyy. MM. dd. HH:mm");
            }
        }


        /// <summary>
        /// Stored as received from the response. Nothing in this class converts or formats it.
        /// </summary>
        private ServiceData.DTOs.Common.PaymentType _paymentMode;
        public ServiceData.DTOs.Common.PaymentType PaymentMode
        {
            get { return _paymentMode; }
            set { SetProperty(ref _paymentMode, value); }
        }

        private double _fullFareValue;
        public double FullFareValue
        {
            get { return _fullFareValue; }
            set
            {
                SetProperty(ref _fullFareValue, value);
                // The value setter and the currency setter both notify FullFareString, so the
                // order in which GetIncomingRideShareDetails assigns them does not change the
                // final text.
                NotifyPropertyChanged(() => FullFareString);
            }
        }


        private string _fullFareCurrency;
        public string FullFareCurrency
        {
            get { return _fullFareCurrency; }
            set
            {
                SetProperty(ref _fullFareCurrency, value);
                NotifyPropertyChanged(() => FullFareString);
            }
        }

        public string FullFareString
        {
            // double.ToString uses the current culture. A value of 12.5 with currency EUR gives
            // "12.5 EUR" under a dot-decimal culture and "12,5 EUR" under a comma-decimal one.
            // Before loading, the value is 0 and the currency null, which concatenates to "0 ".
            get { return this.FullFareValue.ToString() + " " + this.FullFareCurrency; }
        }

        /// <summary>
        /// Holds the passenger's part of the fare. Its setters mirror the full-fare pair, and both
        /// notify SplittedFareString.
        /// </summary>
        private double _splittedFareValue;
        public double SplittedFareValue
        {
            get { return _splittedFareValue; }
            set
            {
                SetProperty(ref _splittedFareValue, value);
                NotifyPropertyChanged(() => SplittedFareString);
            }
        }


        private string _splittedFareCurrency;
        public string SplittedFareCurrency
        {
            get { return _splittedFareCurrency; }
            set
            {
                SetProperty(ref _splittedFareCurrency, value);
                NotifyPropertyChanged(() => SplittedFareString);
            }
        }

        public string SplittedFareString
        {
            // Formatted the same way as FullFareString, with the same culture-dependent decimal
            // separator.
            get { return this.SplittedFareValue.ToString() + " " + this.SplittedFareCurrency; }
        }

        /// <summary>
        /// Null until the map is drawn. DrawMapElementsAndPinsOnMapByRoute replaces the whole
        /// collection rather than editing its items, so bindings react through the property change.
        /// </summary>
        private ObservableCollection<PassengerAppMapPin>? _displayablePins;
        public ObservableCollection<PassengerAppMapPin>? DisplayablePins
        {
            get
            {
                return _displayablePins;
            }
            set
            {
                SetProperty(ref _displayablePins, value);
            }
        }

        /// <summary>
        /// Holds the single route element, a polyline or a curve, and is replaced in the same step
        /// as the pins.
        /// </summary>
        private ObservableCollection<DisplayableMapElement>? _displayableMapElements;
        public ObservableCollection<DisplayableMapElement>? DisplayableMapElements
        {
            get
            {
                return _displayableMapElements;
            }
            set
            {
                SetProperty(ref _displayableMapElements, value);
            }
        }

        /// <summary>
        /// Computed from the from and to locations only, not from the recorded path points.
        /// </summary>
        private MapSpan? _customMapSpan;
        public MapSpan? CustomMapSpan
        {
            get
            {
                return _customMapSpan;
            }
            set
            {
                SetProperty(ref _customMapSpan, value);
            }
        }

        /// <summary>
        /// Starts true and is cleared only at the end of a successful map draw. Any failure before
        /// that point leaves it true.
        /// </summary>
        private bool _isMapLoading;
        public bool IsMapLoading
        {
            get
            {
                return _isMapLoading;
            }
            set
            {
                SetProperty(ref _isMapLoading, value);
            }
        }
        #endregion properties

        #region Constructors
        public IncomingRideShareDetailViewModel()
        {
            _customerOrderAPIService = Resolver.Resolve<CustomerOrderAPIService>();
            // The backing field is set directly, so no change notification is raised during
            // construction.
            _isMapLoading = true;
        }
        #endregion

        #region Methods

        /// <summary>
        /// Initalizes view model.
        /// </summary>
        public async void Initalize(long rideShareId)
        {
            try
            {
                await this.LockUserInterfaceAsync();
                MobileLogger.Instance.LogInfo($"{nameof(IncomingRideShareDetailViewModel)} at {nameof(Initalize)}: initalizing {nameof(IncomingRideShareDetailViewModel)} with {nameof(rideShareId)}: {rideShareId}");

                // Only stores the id; no data is loaded here. The fetch happens when Subscribe
                // runs, and it reads _rideShareId at that moment.
                _rideShareId = rideShareId;
            }
            finally
            {
                // Runs in finally so the lock taken above is released even if logging throws.
                this.UnlockUserInterfaceAsync();
            }
        }

        /// <summary>
        /// Base override for handling subscribe method.
        /// </summary>
        public override void Subscribe()
        {
            MobileLogger.Instance.LogInfo("IncomingRideShareDetailViewModel at Subscribe: Method entered");

            // The base subscription runs first. The detail fetch is then started without awaiting,
            // so Subscribe and its finished log return while the request is still in flight. Fetch
            // errors are handled inside GetIncomingRideShareDetails.
            base.Subscribe();

            //Api call
            GetIncomingRideShareDetails();

            MobileLogger.Instance.LogInfo("IncomingRideShareDetailViewModel at Subscribe: Method finished.");
        }

        /// <summary>
        /// Handles back button press.
        /// </summary>
        private void OnBackButtonPressed()
        {
            try
            {
                MobileLogger.Instance.LogInfo("IncomingRideShareDetailViewModel at OnBackButtonPressed: Back button press");

                // Shows a translated alert with one OK button and does not navigate. In this
                // class, only a successful accept or decline closes the modal.
                DialogHelper.DisplayAlertDialog(
                    TranslationManager.InstanceInIOCContainer.GetTranslationByKeyForCurrentCulture("IncomingRideShareViewModelOneWayTicketToTheMoonTitle"),
                    TranslationManager.InstanceInIOCContainer.GetTranslationByKeyForCurrentCulture("IncomingRideShareViewModelOneWayTicketToTheMoonBody"),
                    TranslationManager.InstanceInIOCContainer.GetTranslationByKeyForCurrentCulture("IncomingRideShareViewModelOneWayTicketToTheMoonDialogOK"));
            }
            catch (Exception ex)
            {
                // Failures are logged and reported under their own translation key and do not
                // propagate out of the command.
                CommonRuntimeErrorHandler.HandleRuntimeException(ex,
                                "IncomingRideShareDetailViewModel at OnBackButtonPressed: Could not handle back button press, exception occured",
                                "IncomingRideShareViewModelCouldNotHandleBackButtonPress");
            }
        }

        /// <summary>
        /// Called only after a successful accept or decline response.
        /// </summary>
        private void CloseIncomingRideShareDetailModal()
        {
            try
            {
                MobileLogger.Instance.LogInfo("IncomingRideShareDetailViewModel at CloseIncomingRideShareDetailModal: Closing incoming ride share detail modal");
                // Null-conditional, so nothing happens when no Navigation is set. The pop is not
                // awaited, so the caller moves on to RefreshRideShare at once.
                Navigation?.PopModalAsync();

            }
            catch (Exception ex)
            {
                CommonRuntimeErrorHandler.HandleRuntimeException(ex,
                                 "IncomingRideShareDetailViewModel at OnBackButtonPressed: Could not handle back button press, exception occured",
                                 "IncomingRideShareViewModelCouldNotCloseModal");
            }
        }

        /// <summary>
        /// Loads the invitation for _rideShareId and fans it out: the plain fields go to the
        /// bindable properties, and the addresses plus recorded coordinates go to the map drawing.
        /// </summary>
        private async Task GetIncomingRideShareDetails()
        {
            try
            {
                await this.LockUserInterfaceAsync();
                MobileLogger.Instance.LogInfo($"{nameof(IncomingRideShareDetailViewModel)} at {nameof(GetIncomingRideShareDetails)}: Getting incoming ride share details with {nameof(RideSerialNumber)}: {RideSerialNumber}");

                GetPendingSharedRideDetailsAPIResponse apiResponse = await _customerOrderAPIService.GetPendingSharedRideDetails(_rideShareId);

                // When the handler returns false, nothing is assigned, the map is not drawn and
                // IsMapLoading stays true. The success log below still runs.
                if (await APIResponseHandler.HandleApiResponse(apiResponse))
                {
                    // The address properties must be set before DrawMapElementsAndPinsOnMapByRoute
                    // is called, because that method builds its pins from this.FromAddress and
                    // this.ToAddress. It builds the line and span from its parameters, and here
                    // both come from the same response object.
                    this.FromAddress = apiResponse.RideFeeSharingInfo.AddressFrom;
                    this.ToAddress = apiResponse.RideFeeSharingInfo.AddressTo;
                    this.FromAddressArrivalDate = apiResponse.RideFeeSharingInfo.RideArriveDate;
                    this.ToAddressArrivalDate = apiResponse.RideFeeSharingInfo.RideCloseDate;
                    this.RideAcceptDate = apiResponse.RideFeeSharingInfo.RideAccpetDate;
                    this.PaymentMode = apiResponse.RideFeeSharingInfo.RidePaymentType;
                    this.InviterName = apiResponse.RideFeeSharingInfo.FeeStartedCustomerName;

                    this.SplittedFareCurrency = apiResponse.RideFeeSharingInfo.PartCurrency;
                    this.SplittedFareValue = apiResponse.RideFeeSharingInfo.PartAmount;

                    this.FullFareCurrency = apiResponse.RideFeeSharingInfo.RideCurrency;
                    this.FullFareValue = apiResponse.RideFeeSharingInfo.RideTotalAmount;

                    // If an address or the coordinate list is null, the drawing method reports the
                    // error itself. The properties assigned above stay set.
                    DrawMapElementsAndPinsOnMapByRoute(
                        apiResponse.RideFeeSharingInfo.AddressFrom,
                        apiResponse.RideFeeSharingInfo.AddressTo,
                        apiResponse.RideFeeSharingInfo.RideCoordinates);
                }

                MobileLogger.Instance.LogInfo($"{nameof(IncomingRideShareDetailViewModel)} at {nameof(GetIncomingRideShareDetails)}: Getting incoming ride share details sucessed for {nameof(RideSerialNumber)}: {RideSerialNumber}");
            }
            catch (Exception ex)
            {
                // Catches failures from the service call, from the response handler and from the
                // assignments, such as a null RideFeeSharingInfo.
                CommonRuntimeErrorHandler.HandleRuntimeException(ex,
                                $"{nameof(IncomingRideShareDetailViewModel)} at {nameof(GetIncomingRideShareDetails)}: Exception occured at incoming ride share details from server, for {nameof(RideSerialNumber)}: {RideSerialNumber}.",
                                "IncomingRideShareViewModelErrorLoadingDetails");
            }
            finally
            {
                // Released in finally so the interface is unlocked after success, after a rejected
                // response and after an exception.
                this.UnlockUserInterfaceAsync();
            }
        }

        /// <summary>
        /// async void so the command can call it directly. An async void method has no task for a
        /// caller to observe, so every exception is caught here.
        /// </summary>
        private async void DeclineRideShareInvitation()
        {
            try
            {
                await this.LockUserInterfaceAsync();
                MobileLogger.Instance.LogInfo("IncomingRideShareDetailViewModel at DeclineRideShareInvitation: Declining ride share invitation started");

                Common.Entities.ApiResponses.ApiResponseBase apiResponse =
                    await _customerOrderAPIService.DeclineRideFeeSharing(_rideShareId);

                if (await APIResponseHandler.HandleApiResponse(apiResponse))
                {
                    // On success the modal is closed first and the ride share data is refreshed
                    // next. On a rejected response the page stays open, and the invitation can be
                    // accepted or declined again.
                    CloseIncomingRideShareDetailModal();

                    CustomerRideLogic.RefreshRideShare();
                }

                MobileLogger.Instance.LogInfo("IncomingRideShareDetailViewModel at DeclineRideShareInvitation:  Declining ride share invitation finished");
            }
            catch (Exception ex)
            {
                CommonRuntimeErrorHandler.HandleRuntimeException(ex,
                                "IncomingRideShareDetailViewModel at DeclineRideShareInvitation: Exception occured at declining ride share invitation.",
                                "IncomingRideShareViewModelDeclineInvitationError");
            }
            finally
            {
                this.UnlockUserInterfaceAsync();
            }
        }

        /// <summary>
        /// Mirrors DeclineRideShareInvitation step for step, but calls AcceptRideFeeSharing
        /// instead.
        /// </summary>
        private async void AcceptRideShareInvitation()
        {
            try
            {
                await this.LockUserInterfaceAsync();
                MobileLogger.Instance.LogInfo("IncomingRideShareDetailViewModel at AcceptRideShareInvitation: Accepting ride share invitation started");

                Common.Entities.ApiResponses.ApiResponseBase apiResponse =
                    await _customerOrderAPIService.AcceptRideFeeSharing(_rideShareId);

                if (await APIResponseHandler.HandleApiResponse(apiResponse))
                {
                    // Same success sequence as declining: close the modal, then refresh the ride
                    // share data.
                    CloseIncomingRideShareDetailModal();

                    CustomerRideLogic.RefreshRideShare();
                }

                MobileLogger.Instance.LogInfo("IncomingRideShareDetailViewModel at AcceptRideShareInvitation:  Accepting ride share invitation finished");
            }
            catch (Exception ex)
            {
                CommonRuntimeErrorHandler.HandleRuntimeException(ex,
                                "IncomingRideShareDetailViewModel at AcceptRideShareInvitation: Exception occured at Accepting ride share invitation.",
                                "IncomingRideShareViewModelAcceptInvitationError");
            }
            finally
            {
                this.UnlockUserInterfaceAsync();
            }
        }


        /// <summary>
        /// Builds two pins, one route element and a map span, then publishes them. Validation
        /// failures and drawing errors are all caught here and passed to CommonRuntimeErrorHandler,
        /// so no exception reaches the caller.
        /// </summary>
        private void DrawMapElementsAndPinsOnMapByRoute(Address fromAddress, Address toAddress, List<TimeStampedGpsCoord>? ridePath)
        {
            try
            {
                // These ArgumentExceptions are thrown inside the try and caught by its own catch.
                // That catch reports them and leaves IsMapLoading true and any earlier map
                // collections unchanged.
                if (fromAddress == null)
                {
                    throw new ArgumentException($"{nameof(IncomingRideShareDetailViewModel)} at {nameof(DrawMapElementsAndPinsOnMapByRoute)}: {nameof(fromAddress)} was null!");
                }

                if (toAddress == null)
                {
                    throw new ArgumentException($"{nameof(IncomingRideShareDetailViewModel)} at {nameof(DrawMapElementsAndPinsOnMapByRoute)}: {nameof(toAddress)} was null!");
                }

                if (ridePath == null)
                {
                    throw new ArgumentException($"{nameof(IncomingRideShareDetailViewModel)} at {nameof(DrawMapElementsAndPinsOnMapByRoute)}: {nameof(ridePath)} was null!");
                }

                MobileLogger.Instance.LogInfo($"{nameof(IncomingRideShareDetailViewModel)} at {nameof(DrawMapElementsAndPinsOnMapByRoute)}: Drawing map elements by route");

                // Sorts by RecordTimeUtc ascending so the polyline joins points in recorded order
                // even when they arrive unordered. The sorted copy replaces only the local
                // parameter variable.
                ridePath = ridePath.OrderBy(z => z.RecordTimeUtc).ToList();

                // Built as plain lists first and wrapped into observable collections at the end,
                // so a failure partway through publishes nothing.
                List<PassengerAppMapPin> displayablePins = new List<PassengerAppMapPin>();
                List<DisplayableMapElement> displayableMapElements = new List<DisplayableMapElement>();

                //From pin
                displayablePins.Add(new PassengerAppMapPin(MapPinType.FromAddress)
                {
                    Label = string.Empty,
                    Location = new Microsoft.Maui.Devices.Sensors.Location(this.FromAddress.Coordinates.Latitude, this.FromAddress.Coordinates.Longitude)
                });

                //To pin
                displayablePins.Add(new PassengerAppMapPin(MapPinType.ToAddress)
                {
                    Label = string.Empty,
                    Location = new Microsoft.Maui.Devices.Sensors.Location(this.ToAddress.Coordinates.Latitude, this.ToAddress.Coordinates.Longitude)
                });

                // Fewer than five points, anything from 0 to 4, gives a curve between the from and
                // to locations. With 5 or more, every sorted point feeds the polyline.
                if (ridePath == null || ridePath.Count < 5)
                {
                    MobileLogger.Instance.LogInfo($"{nameof(PreviousRideDetailViewModel)} at {nameof(DrawMapElementsAndPinsOnMapByRoute)}: Not enough ridepath provided by the server. Drawing curve line between from and to positions");

                    //From to curved line
                    displayableMapElements.Add(new DisplayableMapElement()
                    {
                        MapElement = MapHelper.GetCurveFromPositions(
                            new Microsoft.Maui.Devices.Sensors.Location(
                                fromAddress.Coordinates.Latitude,
                                fromAddress.Coordinates.Longitude),
                            new Microsoft.Maui.Devices.Sensors.Location(
                                toAddress.Coordinates.Latitude,
                                toAddress.Coordinates.Longitude)
                        )
                    });
                }
                else
                {
                    MobileLogger.Instance.LogInfo($"{nameof(PreviousRideDetailViewModel)} at {nameof(DrawMapElementsAndPinsOnMapByRoute)}: Calculating polyline from {ridePath.Count} gps coordinates.");

                    // Each recorded coordinate becomes a Location in time order. The pins and the
                    // span still use the addresses, not the ends of the path.
                    displayableMapElements.Add(new DisplayableMapElement()
                    {
                        MapElement = MapHelper.GetPolylineForRoute(ridePath.Select(z => new Microsoft.Maui.Devices.Sensors.Location(z.Latitude, z.Longitude)))
                    });
                }

                //Calculate map span
                CustomMapSpan = MapHelper.CalculateMapSpanToDisplayAllCoordinates(
                        new List<Microsoft.Maui.Devices.Sensors.Location>()
                        {
                            new Microsoft.Maui.Devices.Sensors.Location(fromAddress.Coordinates.Latitude, fromAddress.Coordinates.Longitude),
                            new Microsoft.Maui.Devices.Sensors.Location(toAddress.Coordinates.Latitude, toAddress.Coordinates.Longitude),
                        });

                // Assigning new collections raises a property change for the whole set and
                // replaces whatever an earlier call published.
                this.DisplayableMapElements = new ObservableCollection<DisplayableMapElement>(displayableMapElements);
                this.DisplayablePins = new ObservableCollection<PassengerAppMapPin>(displayablePins);

                // Cleared only here, after both collections and the span are set.
                IsMapLoading = false;
                MobileLogger.Instance.LogInfo($"{nameof(IncomingRideShareDetailViewModel)} at {nameof(DrawMapElementsAndPinsOnMapByRoute)}: Drawing map elements by route sucessed");
            }
            catch (Exception ex)
            {
                // Reported under its own translation key, separate from the detail-loading error
                // in GetIncomingRideShareDetails.
                CommonRuntimeErrorHandler.HandleRuntimeException(ex,
                                $"{nameof(IncomingRideShareDetailViewModel)} at {nameof(DrawMapElementsAndPinsOnMapByRoute)}: Exception occured at drawing ride path on map.",
                                "IncomingRideShareViewModelCouldNotDrawPins");
            }
        }
        #endregion Methods
    }
}
