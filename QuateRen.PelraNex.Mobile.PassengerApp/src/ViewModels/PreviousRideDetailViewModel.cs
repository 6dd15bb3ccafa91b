namespace QuateRen.PelraNex.Mobile.PassengerApp.ViewModels
{
    using QuateRen.PelraNex.Mobile.Common.Entities;
    using QuateRen.PelraNex.Mobile.Common.IOC;
    using QuateRen.PelraNex.Mobile.Common.Logging;
    using QuateRen.PelraNex.Mobile.Common.Managers;
    using QuateRen.PelraNex.Mobile.Common.UIHelpers;
    using QuateRen.PelraNex.Mobile.Common.ViewModels;
    using QuateRen.PelraNex.Mobile.PassengerApp.Entites;
    using QuateRen.PelraNex.Mobile.PassengerApp.Entites.ApiResponses;
    using QuateRen.PelraNex.Mobile.PassengerApp.Logic;
    using QuateRen.PelraNex.Mobile.PassengerApp.Service;
    using QuateRen.PelraNex.Mobile.PassengerApp.ViewModels;
    using QuateRen.PelraNex.ServiceData.DTOs.Common;
    using QuateRen.PelraNex.ServiceData.DTOs.CustomerBillingData;
    using Microsoft.Maui.Controls;
    using Microsoft.Maui.Maps;
    using System;
    using System.Collections.ObjectModel;
    using System.Threading.Tasks;

    /// <summary>
    /// View model for handling a single previous ride detail.
    /// </summary>
    public class PreviousRideDetailViewModel : ViewModel
    {
        /// <summary>
        /// Backing field for the <see cref="OnBackButtonPressedCommand"/> property.
        /// </summary>
        private Command _onBackButtonPressedCommand;

        /// <summary>
        /// Backing field for the <see cref="SharePaymentCommand"/> property.
        /// </summary>
        private Command _sharePaymentCommand;

        /// <summary>
        /// Backing field for the <see cref="ModifyFareCommand"/> property.
        /// </summary>
        private Command _modifyFareCommand;

        private Command _editInvoiceDetailsCommand;

        private Command _openLostLuggageCaseCommand;

        private Command _openActiveLostLuggageCaseChatCommand;

        /// <summary>
        /// API service.
        /// </summary>
        private readonly CustomerOrderAPIService _customerOrderAPIService;

        /// <summary>
        /// Backing field for the <see cref="RideId"/> property.
        /// </summary>
        private long _rideId;

        /// <summary>
        /// Backing field for the <see cref="RideSerialNumber"/> property.
        /// </summary>
        private string _rideSerialNumber;

        /// <summary>
        /// Backing field for <see cref="IsMapLoading"/> property.
        /// </summary>
        private bool _isMapLoading;

        private Address _fromAddress;

        private DateTime? _fromAddressArrivalDate;

        private Address _toAddress;

        private DateTime? _toAddressArrivalDate;

        /// <summary>
        /// Backing field for the <see cref="FromAddressString"/> property.
        /// </summary>
        private string _fromAddressString;

        /// <summary>
        /// Backing field for the <see cref="ToAddressString"/> property.
        /// </summary>
        private string _toAddressString;

        /// <summary>
        /// Backing field for <see cref="DriverFirstName"/> property.
        /// </summary>
        private string _driverFirstName;

        /// <summary>
        /// Backing field for <see cref="DriverPlateNumber"/> property.
        /// </summary>
        private string _driverPlateNumber;

        /// <summary>
        /// Backing field for the <see cref="DriverCarType"/> field.
        /// </summary>
        private string _driverCarType;

        private double _travelDistanceInKilometers;

        private double _travelTimeInMinutes;

        /// <summary>
        /// Backing field for the <see cref="DriverImageSource"/> field.
        /// </summary>
        private ImageSource _driverImageSource;

        /// <summary>
        /// Backing field for the <see cref="DriverId"/> property.
        /// </summary>
        private long _driverId;

        /// <summary>
        /// Backing field for the <see cref="RideAcceptDate"/> property.
        /// </summary>
        private DateTime _rideAcceptDate;

        /// <summary>
        /// Backing field for the <see cref="PaymentMode"/> property.
        /// </summary>
        private CommonMobileEnumValues.PaymentModeType _paymentMode;

        /// <summary>
        /// Backing field for the <see cref="FareValue"/> property.
        /// </summary>
        private double _fareValue;

        /// <summary>
        /// Backing field for the <see cref="FareCurrency"/> property.
        /// </summary>
        private string _fareCurrency;

        /// <summary>
        /// Backing field for the <see cref="UsedVoucherValue"/> property.
        /// </summary>
        private string _usedVoucherValue;

        /// <summary>
        /// Backing field for the <see cref="CarRating"/> property.
        /// </summary>
        private double? _carRating;

        /// <summary>
        /// Backing field for the <see cref="DriverRating"/> property.
        /// </summary>
        private double? _driverRating;

        /// <summary>
        /// Backing field for the <see cref="DisplayablePins"/> property.
        /// </summary>
        private ObservableCollection<PassengerAppMapPin> _displayablePins;

        /// <summary>
        /// Backing field for the <see cref="DisplayableMapElements"/> property.
        /// </summary>
        private ObservableCollection<DisplayableMapElement> _displayableMapElements;

        /// <summary>
        /// Backin field for the <see cref="CustomMapSpan"/> property.
        /// </summary>
        private MapSpan _customMapSpan;

        /// <summary>
        /// Backing field for the <see cref="IsRideFeeShared"/> property.
        /// </summary>
        private bool _isRideFeeShared;

        /// <summary>
        /// Backing field for the <see cref="BillingInformation"/> property.
        /// </summary>
        private BillingInformation _billingInformation;

        /// <summary>
        /// Backing field for the <see cref="OpenedLostLuggageCaseId"/> property.
        /// </summary>
        private long? _openedLostLuggageCaseId;

        private bool _hasExternalInvoice;

        /// <summary>
        /// Gets the command to handle backbutton press events.
        /// </summary>
        public Command OnBackButtonPressedCommand
        {
            get
            {
                // Created lazily once and cached, so bindings always get the same command
                // instance.
                return this._onBackButtonPressedCommand ?? (this._onBackButtonPressedCommand = new Command(() =>
                {
                    this.ClosePreviousRideDetailModal();
                }));
            }
        }

        /// <summary>
        /// Gets the command for handling share payment button press.
        /// </summary>
        public Command SharePaymentCommand
        {
            get
            {
                return this._sharePaymentCommand ?? (this._sharePaymentCommand = new Command(this.OpenSharePaymentModal));
            }
        }

        /// <summary>
        /// Gets the command for handling modify fare button press.
        /// </summary>
        public Command ModifyFareCommand
        {
            get
            {
                return this._modifyFareCommand ?? (this._modifyFareCommand = new Command(this.OpenModifyFareModal));
            }
        }

        public Command EditInvoiceDetailsCommand
        {
            get
            {
                return this._editInvoiceDetailsCommand ?? (this._editInvoiceDetailsCommand = new Command(() =>
                {
                    this.EditInvoiceDetails();
                },
                () =>
                {
                    // Always executable; the method itself decides whether an external invoice
                    // blocks editing.
                    return true;
                }));
            }
        }

        public Command OpenLostLuggageCaseCommand
        {
            get
            {
                return this._openLostLuggageCaseCommand ?? (this._openLostLuggageCaseCommand = new Command(() =>
                {
                    // Discarded task: the method catches its own exceptions, so nothing is lost by
                    // not awaiting it.
                    _ = this.OpenLostLuggageCase();
                },
                () =>
                {
                    // Always executable; the method itself returns early when a case is already
                    // open.
                    return true;
                }));
            }
        }

        public Command OpenActiveLostLuggageCaseChatCommand
        {
            get
            {
                return this._openActiveLostLuggageCaseChatCommand ?? (this._openActiveLostLuggageCaseChatCommand = new Command(() =>
                {
                    // Discarded task, as above; errors are handled inside the method.
                    _ = this.OpenActiveLostLuggageCaseChat();
                },
                () =>
                {
                    // Always executable; the method itself returns early when no case id is known.
                    return true;
                }));
            }
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="PreviousRideDetailViewModel"/> class.
        /// </summary>
        public PreviousRideDetailViewModel()
        {
            // Resolved from the container once per view model; every server call here goes through
            // it.
            this._customerOrderAPIService = Resolver.Resolve<CustomerOrderAPIService>();
            // Starts true so the view shows the map as loading until something sets it false.
            this._isMapLoading = true;
        }

        /// <summary>
        /// Initializes the view model by setting paramters to it and executing operations.
        /// </summary>
        /// <param name="rideSerialNumber">The ride serialnumber from <see cref="CustomerRecentRidesResponse.RecentRides"/> property.</param>
        public void Initialize(string rideSerialNumber)
        {
            MobileLogger.Instance.LogInfo($"{nameof(PreviousRideDetailViewModel)} at {nameof(Initialize)}: initalizing {nameof(PreviousRideDetailViewModel)} with {nameof(rideSerialNumber)}: {rideSerialNumber}");

            this.RideSerialNumber = rideSerialNumber;

            // Not awaited: Initialize returns at once and the detail load runs on, locking the UI
            // itself and closing the modal on any failure.
            this.GetPreviousRideDetailsAsync();
        }

        /// <summary>
        /// Returns back to the previously poped modal view.
        /// </summary>
        private void ClosePreviousRideDetailModal()
        {
            try
            {
                MobileLogger.Instance.LogInfo($"{nameof(PreviousRideDetailViewModel)} at {nameof(ClosePreviousRideDetailModal)}: Closing previous ride detail modal");

                // Not awaited, so a failure inside the pop is not caught here; a null Navigation
                // makes this a no-op.
                this.Navigation?.PopModalAsync();
            }
            catch (Exception ex)
            {
                CommonRuntimeErrorHandler.HandleRuntimeException(ex, $"{nameof(PreviousRideDetailViewModel)} at {nameof(ClosePreviousRideDetailModal)}: Exception occured at closing {nameof(PreviousRideDetailViewModel)} modal.", "PreviousRidesDetailViewModelErrorClose");
            }
        }


        /// <summary>
        /// Returns the details of the ride with the given ride id.
        /// </summary>
        /// <returns>The details of the ride.</returns>
        private async Task GetPreviousRideDetailsAsync()
        {
            try
            {
                await this.LockUserInterfaceAsync();

                MobileLogger.Instance.LogInfo($"{nameof(PreviousRideDetailViewModel)} at {nameof(GetPreviousRideDetailsAsync)}: Getting previous ride details with {nameof(this.RideSerialNumber)}: {this.RideSerialNumber}");

                GetRecentRideDetailsAPIResponse apiResponse = await this._customerOrderAPIService.GetRecentRideDetails(this.RideSerialNumber);

                // The payment type is mapped before the response is checked, so an unmapped type
                // throws even when the call failed; the catch below then logs it and closes the
                // modal.
                CommonMobileEnumValues.PaymentModeType _paymentModeType = apiResponse.PaymentType switch
                {
                    QuateRen.PelraNex.ServiceData.DTOs.Common.PaymentType.Cash => CommonMobileEnumValues.PaymentModeType.Cash,
                    QuateRen.PelraNex.ServiceData.DTOs.Common.PaymentType.BankCard => CommonMobileEnumValues.PaymentModeType.Card,
                    QuateRen.PelraNex.ServiceData.DTOs.Common.PaymentType.DigiVoucher => CommonMobileEnumValues.PaymentModeType.DigiVoucher,
                    _ => throw new InvalidOperationException("Unknown payment mode."),
                };

                // Only a response the handler accepts fills the properties; otherwise the modal is
                // closed and every field keeps its default.
                if (await APIResponseHandler.HandleApiResponse(apiResponse))
                {
                    this.RideId = apiResponse.RideId;
                    this.RideSerialNumber = apiResponse.RideSerialNumber;
                    this.FromAddress = apiResponse.AddressFrom;
                    this.ToAddress = apiResponse.AddressTo;
                    this.FromAddressArrivalDate = apiResponse.ArriveToPickupTime;
                    this.ToAddressArrivalDate = apiResponse.ArriveToDestinationTimeUtc;
                    this.RideAcceptDate = apiResponse.AcceptTimeUtc;
                    this.DriverFirstName = apiResponse.Driver?.FirstName;
                    this.DriverPlateNumber = apiResponse.Driver?.PlateNumber;
                    this.DriverCarType = apiResponse.Driver?.CarType;
                    // A missing driver or image leaves the source null, so no default picture is
                    // shown in that case.
                    this.DriverImageSource = apiResponse.Driver?.ProfileImage != null ? ImageLogic.GetProfileImageSourceFromByteArrayOrDefaultImage(apiResponse.Driver?.ProfileImage) : null;
                    // Zero stands for "no driver" and is what the lost luggage screens receive as
                    // the driver id.
                    this.DriverId = apiResponse.Driver == null ? 0 : apiResponse.Driver.DriverId;
                    this.OpenedLostLuggageCaseId = apiResponse.OpenedLostLuggageCaseId;
                    this.PaymentMode = _paymentModeType;
                    this.FareValue = apiResponse.Fare;
                    this.FareCurrency = apiResponse.Currency;
                    this.CarRating = apiResponse.RideRating?.CarRating;
                    this.DriverRating = apiResponse.RideRating?.DriverRating;
                    // Built from the voucher amount and the ride currency, for example 500 and
                    // "HUF" give "500 HUF"; null when no voucher was used.
                    this.UsedVoucherValue = apiResponse.Voucher == null ? null : $"{apiResponse.Voucher.Amount} {apiResponse.Currency}";
                    this.IsRideFeeShared = apiResponse.IsRideFeeShared;
                    this.BillingInformation = apiResponse.BillingInformation;
                    this.HasExternalInvoice = apiResponse.HasExternalInvoice;
                    this.TravelDistanceInKilometers = apiResponse.TravelDistanceInKm;
                    this.TravelTimeInMinutes = apiResponse.TravelTimeInMinute;
                }
                else
                {
                    this.ClosePreviousRideDetailModal();
                }

                // Logged after a rejected response as well, once the close has been requested.
                MobileLogger.Instance.LogInfo($"{nameof(PreviousRideDetailViewModel)} at {nameof(GetPreviousRideDetailsAsync)}: Getting previous ride details sucessed for {nameof(this.RideSerialNumber)}: {this.RideSerialNumber}");
            }
            catch (Exception ex)
            {
                CommonRuntimeErrorHandler.HandleRuntimeException(ex, $"{nameof(PreviousRideDetailViewModel)} at {nameof(GetPreviousRideDetailsAsync)}: Exception occured at getting ride details from server, for {nameof(this.RideSerialNumber)}: {this.RideSerialNumber}.", "PreviousRidesDetailViewModelCouldNotGetDetails");

                // The error handler runs first so the failure is reported before the modal is
                // popped.
                this.ClosePreviousRideDetailModal();
            }
            finally
            {
                // Awaited here, unlike in the command handlers, because this method is a Task and
                // the unlock should finish before the load counts as done.
                await this.UnlockUserInterfaceAsync();
            }
        }

        /// <summary>
        /// Opens the share payment modal with the appropriate ride serialnumber.
        /// </summary>
        private async void OpenSharePaymentModal()
        {
            try
            {
                await this.LockUserInterfaceAsync();

                MobileLogger.Instance.LogInfo($"{nameof(PreviousRidesListViewModel)} at {nameof(OpenSharePaymentModal)}: Opening {nameof(SharePaymentViewModel)} in modal dialog");

                // The callback lets the share screen mark the fee as shared here without reloading
                // the ride.
                await this.Navigation.PushModalAsync<SharePaymentViewModel>((vm, v) => vm.Initalize(this.RideSerialNumber, this.OnRideFeeShared));
            }
            catch (Exception ex)
            {
                CommonRuntimeErrorHandler.HandleRuntimeException(ex, $"{nameof(PreviousRidesListViewModel)} at {nameof(OpenSharePaymentModal)}: Could not open {nameof(SharePaymentViewModel)}, exception occured.", "OpenSharePaymentError");
            }
            finally
            {
                // Unlock is fired without awaiting; async void leaves no caller to wait for it.
                _ = this.UnlockUserInterfaceAsync();
            }
        }

        /// <summary>
        /// OPens the modify fare modal with the appropriate ride serialnumber and paymentmode.
        /// </summary>
        private async void OpenModifyFareModal()
        {
            try
            {
                // Fare changes are refused with an alert when an external invoice exists, and the
                // UI is never locked on this path.
                if (this.HasExternalInvoice)
                {
                    DialogHelper.DisplayAlertDialog(TranslationManager.InstanceInIOCContainer.GetTranslationByKeyForCurrentCulture("AlertExtInvoiceFareModificationTitle"), TranslationManager.InstanceInIOCContainer.GetTranslationByKeyForCurrentCulture("AlertExtInvoiceFareModificationBody"), TranslationManager.InstanceInIOCContainer.GetTranslationByKeyForCurrentCulture("OK"));
                    return;
                }

                await this.LockUserInterfaceAsync();

                MobileLogger.Instance.LogInfo($"{nameof(PreviousRidesListViewModel)} at {nameof(OpenModifyFareModal)}: Opening {nameof(ModifyFareViewModel)} in modal dialog");

                // The payment mode goes along so the fare screen can act on how the ride was paid.
                await this.Navigation.PushModalAsync<ModifyFareViewModel>((vm, v) => vm.Initalize(this.RideSerialNumber, this.PaymentMode));
            }
            catch (Exception ex)
            {
                CommonRuntimeErrorHandler.HandleRuntimeException(ex, $"{nameof(PreviousRidesListViewModel)} at {nameof(OpenModifyFareModal)}: Could not open {nameof(ModifyFareViewModel)}, exception occured.", "OpenModifyFareError");
            }
            finally
            {
                _ = this.UnlockUserInterfaceAsync();
            }
        }

        private void OnRideFeeShared()
        {
            this.IsRideFeeShared = true;
        }

        private async void EditInvoiceDetails()
        {
            try
            {
                // Invoice edits are refused the same way as fare changes when an external invoice
                // exists.
                if (this.HasExternalInvoice)
                {
                    DialogHelper.DisplayAlertDialog(TranslationManager.InstanceInIOCContainer.GetTranslationByKeyForCurrentCulture("AlertExtInvoiceInvoiceModificationTitle"), TranslationManager.InstanceInIOCContainer.GetTranslationByKeyForCurrentCulture("AlertExtInvoiceInvoiceModificationBody"), TranslationManager.InstanceInIOCContainer.GetTranslationByKeyForCurrentCulture("OK"));
                    return;
                }

                await this.LockUserInterfaceAsync();

                // Each billing field is passed separately and is null when no billing information
                // was loaded, leaving the editor empty.
                _ = this.Navigation.PushModalAsync<InvoiceDetailEditorViewModel>((vm, v) => vm.Initalize(this.RideId, this.BillingInformation?.BillingName, this.BillingInformation?.TaxNumber, this.BillingInformation?.AddressCountryCode, this.BillingInformation?.AddressZipCode, this.BillingInformation?.AddressCity, this.BillingInformation?.AddressStreet));
            }
            catch (Exception ex)
            {
                CommonRuntimeErrorHandler.HandleRuntimeException(ex, $"{nameof(PreviousRidesListViewModel)} at {nameof(EditInvoiceDetails)}: Could not open invoice detail edit, exception occured", "PreviousRideDetailViewModelCouldNotOpenInvoiceEditor");
            }
            finally
            {
                // Runs right after the push is started, since the push above is not awaited.
                _ = this.UnlockUserInterfaceAsync();
            }
        }

        private async Task OpenLostLuggageCase()
        {
            try
            {
                MobileLogger.Instance.LogInfo($"{nameof(PreviousRideDetailViewModel)} at {nameof(OpenLostLuggageCase)}: Try to open lost luggage case for ride: {this.RideId}");

                // Only one case per ride: a known case id stops a second one from being opened,
                // and the chat command is used instead.
                if (this.OpenedLostLuggageCaseId != null)
                {
                    MobileLogger.Instance.LogError($"{nameof(PreviousRideDetailViewModel)} at {nameof(OpenLostLuggageCase)}: The {nameof(this.OpenedLostLuggageCaseId)} was not null. Value: {this.OpenedLostLuggageCaseId}");
                    return;
                }

                // The server is called only after the passenger confirms; declining changes
                // nothing.
                bool _userWantsToOpenLostLuggageCase = await DialogHelper.DisplayYesNoDialog(TranslationManager.InstanceInIOCContainer.GetTranslationByKeyForCurrentCulture("PreviousRideDetailViewModelLuggageCaseOpenQuestionTitle"), TranslationManager.InstanceInIOCContainer.GetTranslationByKeyForCurrentCulture("PreviousRideDetailViewModelLuggageCaseOpenQuestionContent"), TranslationManager.InstanceInIOCContainer.GetTranslationByKeyForCurrentCulture("PreviousRideDetailViewModelLuggageCaseOpenQuestionYes"), TranslationManager.InstanceInIOCContainer.GetTranslationByKeyForCurrentCulture("PreviousRideDetailViewModelLuggageCaseOpenQuestionNo"));

                if (_userWantsToOpenLostLuggageCase)
                {
                    MobileLogger.Instance.LogInfo($"{nameof(PreviousRideDetailViewModel)} at {nameof(OpenLostLuggageCase)}: User really want to open lost luggage case. Calling server.");

                    OpenLostLuggageCaseAPIResponse apiResponse = await this._customerOrderAPIService.OpenLostLuggageCase(this.RideId);

                    if (await APIResponseHandler.HandleApiResponse(apiResponse))
                    {
                        MobileLogger.Instance.LogInfo($"{nameof(PreviousRideDetailViewModel)} at {nameof(OpenLostLuggageCase)}: Luggage case sucessfully created on server. LostLuggageCaseId: {apiResponse.LostLostLuggageId}. Navigating to: {nameof(LostLuggageViewModel)}");
                        // Stored before navigating so a repeat tap goes to the existing case
                        // rather than opening another.
                        this.OpenedLostLuggageCaseId = apiResponse.LostLostLuggageId;

                        // The close callback clears the stored id so a new case can be opened once
                        // this one is closed.
                        this.Navigation.PushModalAsync<LostLuggageViewModel>((vm, v) => vm.Initalize(this.RideId, apiResponse.LostLostLuggageId, this.DriverId, null, this.OnLouggageCaseClosed));
                    }
                }
            }
            catch (Exception ex)
            {
                CommonRuntimeErrorHandler.HandleRuntimeException(ex, $"{nameof(PreviousRideDetailViewModel)} at {nameof(OpenLostLuggageCase)}: Could not open new lostluggage case, exception occured.", "ErrorOnOpenLostLuggageCase");
            }
        }

        /// <summary>
        /// Opens active lost luggage case chat.
        /// </summary>
        private async Task OpenActiveLostLuggageCaseChat()
        {
            try
            {
                MobileLogger.Instance.LogInfo($"{nameof(PreviousRideDetailViewModel)} at {nameof(OpenActiveLostLuggageCaseChat)}: Opening active lost luggage case chat for ride: {this.RideId}");

                // Without a case id there is no chat to open, so nothing happens beyond the log
                // entry.
                if (!this.OpenedLostLuggageCaseId.HasValue)
                {
                    MobileLogger.Instance.LogInfo($"{nameof(PreviousRideDetailViewModel)} at {nameof(OpenActiveLostLuggageCaseChat)}: The OpenedLostLuggageCaseId was null!");

                    return;
                }

                // Uses the same close callback as a fresh case, so closing from either path frees
                // the ride for a new case.
                this.Navigation.PushModalAsync<LostLuggageViewModel>((vm, v) => vm.Initalize(this.RideId, this.OpenedLostLuggageCaseId.Value, this.DriverId, null, this.OnLouggageCaseClosed));

            }
            catch (Exception ex)
            {
                CommonRuntimeErrorHandler.HandleRuntimeException(ex, $"{nameof(PreviousRideDetailViewModel)} at {nameof(OpenActiveLostLuggageCaseChat)}: Could not open active lsot luggage case chat, exception occured.", "ErrorOnOpenActiveLostLuggageCaseChat");
            }
        }

        /// <summary>
        /// LostLuggageViewModel -on close- callback.
        /// </summary>
        private void OnLouggageCaseClosed()
        {
            try
            {
                MobileLogger.Instance.LogInfo($"{nameof(PreviousRideDetailViewModel)} at {nameof(OnLouggageCaseClosed)}: Luggage case closed callback received, from {nameof(LostLuggageViewModel)}");

                // Clearing the id hides the active case and lets the passenger open a new one.
                this.OpenedLostLuggageCaseId = null;
            }
            catch (Exception ex)
            {
                MobileLogger.Instance.LogException(ex, $"{nameof(PreviousRideDetailViewModel)} at {nameof(OnLouggageCaseClosed)}: Could not handle luggage case close from {nameof(LostLuggageViewModel)}, exception occured");
            }
        }

        /// <summary>
        /// Gets or sets the ride id.
        /// </summary>
        public long RideId
        {
            get => this._rideId;
            set => this.SetProperty(ref this._rideId, value);
        }

        /// <summary>
        /// Gets or sets the ride serialnumber.
        /// </summary>
        public string RideSerialNumber
        {
            get => this._rideSerialNumber;
            set => this.SetProperty(ref this._rideSerialNumber, value);
        }

        /// <summary>
        /// Gets or sets a value indicating whether the mapview is loading.
        /// </summary>
        public bool IsMapLoading
        {
            get => this._isMapLoading;
            set => this.SetProperty(ref this._isMapLoading, value);
        }

        /// <summary>
        /// Gets or sets the from snapshot <see cref="Address"/> if successfully read.
        /// </summary>
        public Address FromAddress
        {
            get => this._fromAddress;
            set
            {
                this.SetProperty(ref this._fromAddress, value);

                // Kept in step with the address so bindings to the text update together; the
                // helper gets the value even when it is null.
                this.FromAddressString = AddressHelper.GetAreaAndStreetAndNumberString(value);
            }
        }

        public DateTime? FromAddressArrivalDate
        {
            get => this._fromAddressArrivalDate;
            set
            {
                this.SetProperty(ref this._fromAddressArrivalDate, value);

                this.NotifyPropertyChanged(() => this.FromAddressArrivalDateString);
            }
        }

        public string FromAddressArrivalDateString
        {
            // Shown as local hours and minutes, for example 14:05; null when the arrival time is
            // unknown.
            get => this.FromAddressArrivalDate?.ToLocalTime().ToString("HH:mm");
        }

        /// <summary>
        /// Gets or sets the to snapshot <see cref="Address"/> if successfully read.
        /// </summary>
        public Address ToAddress
        {
            get => this._toAddress;
            set
            {
                this.SetProperty(ref this._toAddress, value);

                this.ToAddressString = AddressHelper.GetAreaAndStreetAndNumberString(value);
            }
        }

        public DateTime? ToAddressArrivalDate
        {
            get => this._toAddressArrivalDate;
            set
            {
                this.SetProperty(ref this._toAddressArrivalDate, value);

                this.NotifyPropertyChanged(() => this.ToAddressArrivalDateString);
            }
        }

        public string ToAddressArrivalDateString
        {
            // Same local "HH:mm" form as the pickup time, and null when the destination time is
            // unknown.
            get => this.ToAddressArrivalDate?.ToLocalTime().ToString("HH:mm");
        }

        /// <summary>
        /// Gets or sets the from <see cref="Address"/> string representation.
        /// </summary>
        public string FromAddressString
        {
            get => this._fromAddressString;
            set => this.SetProperty(ref this._fromAddressString, value);
        }

        /// <summary>
        /// Gets or sets the to <see cref="Address"/> string representation.
        /// </summary>
        public string ToAddressString
        {
            get => this._toAddressString;
            set => this.SetProperty(ref this._toAddressString, value);
        }

        /// <summary>
        /// Gets or sets the <see cref="driver's"/> first name.
        /// </summary>
        public string DriverFirstName
        {
            get => this._driverFirstName;
            set => this.SetProperty(ref this._driverFirstName, value);
        }

        /// <summary>
        /// Gets or sets the <see cref="driver's"/> plate number.
        /// </summary>
        public string DriverPlateNumber
        {
            get => this._driverPlateNumber;
            set => this.SetProperty(ref this._driverPlateNumber, value);
        }

        /// <summary>
        /// Gets or sets the <see cref="driver's"/> car type.
        /// </summary>
        public string DriverCarType
        {
            get => this._driverCarType;
            set => this.SetProperty(ref this._driverCarType, value);
        }

        public double TravelDistanceInKilometers
        {
            get => this._travelDistanceInKilometers;
            set
            {
                // The text is re-announced only when the value really changed.
                if (this.SetProperty(ref this._travelDistanceInKilometers, value))
                {
                    this.NotifyPropertyChanged(() => this.TravelDistanceInKilometersString);
                }
            }
        }

        public string TravelDistanceInKilometersString
        {
            // Two decimals with a km suffix, for example 12.345 gives "12.35 km" in a culture that
            // uses a dot.
            get => this.TravelDistanceInKilometers.ToString("F2") + " km";
        }

        public double TravelTimeInMinutes
        {
            get => this._travelTimeInMinutes;
            set
            {
                if (this.SetProperty(ref this._travelTimeInMinutes, value))
                {
                    this.NotifyPropertyChanged(() => this.TravelTimeInMinutesString);
                }
            }
        }

        public string TravelTimeInMinutesString
        {
            // Rounded to whole minutes, for example 17.6 gives "18" followed by the translated
            // minute label.
            get => this.TravelTimeInMinutes.ToString("F0") + " " + TranslationManager.InstanceInIOCContainer.GetTranslationByKeyForCurrentCulture(key: "OrderTrackerViewModelMinuteLabel");
        }

        /// <summary>
        /// Gets or sets the <see cref="ImageSource"/> of the driver.
        /// </summary>
        public ImageSource DriverImageSource
        {
            get => this._driverImageSource;
            set => this.SetProperty(ref this._driverImageSource, value);
        }

        /// <summary>
        /// Gets or sets the id of the driver.
        /// </summary>
        public long DriverId
        {
            get => this._driverId;
            set => this.SetProperty(ref this._driverId, value);
        }

        /// <summary>
        /// Gets or sets the ride date.
        /// </summary>
        public DateTime RideAcceptDate
        {
            get => this._rideAcceptDate;
            set
            {
                this.SetProperty(ref this._rideAcceptDate, value);

                this.NotifyPropertyChanged(() => this.RideAcceptDateString);
            }
        }

        public string RideAcceptDateString
        {
            // Converted to local time, for example "2024. 03. 05. 14:05" in this year. month. day.
            // form.
            get => this.RideAcceptDate.ToLocalTime().ToString("yyyy. MM. dd. HH:mm");
        }

        /// <summary>
        /// Gets or sets the payment mode.
        /// </summary>
        public CommonMobileEnumValues.PaymentModeType PaymentMode
        {
            get => this._paymentMode;
            set
            {
                this.SetProperty(ref this._paymentMode, value);

                // Both visibility flags depend on the payment mode, so both are re-announced
                // whenever it is set.
                this.NotifyPropertyChanged(() => this.IsRideFeeShareVisible);
                this.NotifyPropertyChanged(() => this.IsEditInvoiceDetailsVisible);
            }
        }

        /// <summary>
        /// Gets or sets the fare.
        /// </summary>
        public double FareValue
        {
            get => this._fareValue;
            set
            {
                this.SetProperty(ref this._fareValue, value);

                this.NotifyPropertyChanged(() => this.FullFare);
            }
        }

        /// <summary>
        /// Gets or sets the fare currency.
        /// </summary>
        public string FareCurrency
        {
            get => this._fareCurrency;
            set
            {
                this.SetProperty(ref this._fareCurrency, value);

                this.NotifyPropertyChanged(() => this.FullFare);
            }
        }

        /// <summary>
        /// Gets or sets the used voucher value including the currency.
        /// </summary>
        public string UsedVoucherValue
        {
            get => this._usedVoucherValue;
            set => this.SetProperty(ref this._usedVoucherValue, value);
        }

        /// <summary>
        /// Gets the fare and currency altogether.
        /// </summary>
        public string FullFare
        {
            // Plain ToString of the value, so the decimal separator follows the current culture.
            get => $"{this.FareValue.ToString()} {this.FareCurrency}";
        }

        /// <summary>
        /// Gets or sets the car rating.
        /// </summary>
        public double? CarRating
        {
            get => this._carRating;
            set => this.SetProperty(ref this._carRating, value);
        }

        /// <summary>
        /// Gets or sets the driver rating.
        /// </summary>
        public double? DriverRating
        {
            get => this._driverRating;
            set => this.SetProperty(ref this._driverRating, value);
        }

        /// <summary>
        /// Gets or sets the map pins to display.
        /// </summary>
        public ObservableCollection<PassengerAppMapPin> DisplayablePins
        {
            get => this._displayablePins;
            set => this.SetProperty(ref this._displayablePins, value);
        }

        /// <summary>
        /// Gets or sets the map elements to display.
        /// </summary>
        public ObservableCollection<DisplayableMapElement> DisplayableMapElements
        {
            get => this._displayableMapElements;
            set => this.SetProperty(ref this._displayableMapElements, value);
        }

        /// <summary>
        /// Gets or sets the MapSpan that has the Center set.
        /// </summary>
        public MapSpan CustomMapSpan
        {
            get => this._customMapSpan;
            set => this.SetProperty(ref this._customMapSpan, value);
        }

        /// <summary>
        /// Gets or sets a value indicating whether the ride fee is shared.
        /// </summary>
        public bool IsRideFeeShared
        {
            get => this._isRideFeeShared;
            set
            {
                this.SetProperty(ref this._isRideFeeShared, value);

                this.NotifyPropertyChanged(() => this.IsRideFeeShareVisible);
            }
        }

        /// <summary>
        /// Gets a value indicating whether the visual element holding info about the RideFeeShare should be visible.
        /// </summary>
        public bool IsRideFeeShareVisible
        {
            // Shown only for non-cash, non-card payments, for example DigiVoucher, and only while
            // the fee is not yet shared.
            get { return this.PaymentMode != CommonMobileEnumValues.PaymentModeType.Cash && this.PaymentMode != CommonMobileEnumValues.PaymentModeType.Card && !this.IsRideFeeShared; }
        }

        public bool IsEditInvoiceDetailsVisible
        {
            // Hidden only for card payments; cash and DigiVoucher rides can edit invoice details.
            get { return this.PaymentMode != CommonMobileEnumValues.PaymentModeType.Card; }
        }

        public BillingInformation BillingInformation
        {
            get => this._billingInformation;
            set
            {
                this.SetProperty(ref this._billingInformation, value);

                // The name and button text derive from billing information, so both are
                // re-announced when it is replaced.
                this.NotifyPropertyChanged(() => this.BillingName);
                this.NotifyPropertyChanged(() => this.BillingEditButtonText);
            }
        }

        public string BillingName
        {
            get => this.BillingInformation?.BillingName;
        }

        public string BillingEditButtonText
        {
            get
            {
                // With no billing name the button shows a translated prompt; otherwise it shows
                // the name itself.
                if (string.IsNullOrWhiteSpace(this.BillingName))
                {
                    return TranslationManager.InstanceInIOCContainer.GetTranslationByKeyForCurrentCulture("PreviosRideDetailViewEditInvoiceDetails");
                }
                else
                {
                    return this.BillingName;
                }
            }
        }

        public long? OpenedLostLuggageCaseId
        {
            get => this._openedLostLuggageCaseId;
            set => this.SetProperty(ref this._openedLostLuggageCaseId, value);
        }

        public bool HasExternalInvoice
        {
            get => this._hasExternalInvoice;
            set => this.SetProperty(ref this._hasExternalInvoice, value);
        }
    }
}
