/*
 * Exposes the bindable state of the passenger main screen: profile and name data, pickup and
 * destination addresses, map position, offers, payment modes, vouchers, abilities and about info.
 * Setters store values through SetProperty, and when the value changes they raise notifications
 * for the computed properties that read it, such as the button visibilities that read UIMode. Some
 * setters also start work defined elsewhere in the class: a new pickup address fetches nearby
 * taxis and checks the service area, and a new offer starts a debounced OnSelectedOfferChanged
 * call. The modal openers lock the UI, push a modal view model with an initializer, report
 * failures to the runtime error handler and unlock in finally.
 */
using System.Collections.ObjectModel;
using QuateRen.PelraNex.Mobile.Common.Entities;
using QuateRen.PelraNex.Mobile.Common.Entities.LocalDatabase;
using QuateRen.PelraNex.Mobile.Common.IOC;
using QuateRen.PelraNex.Mobile.Common.Logging;
using QuateRen.PelraNex.Mobile.Common.UIHelpers;
using QuateRen.PelraNex.Mobile.Common.ViewModels;
using QuateRen.PelraNex.Mobile.PassengerApp.Entites;
using QuateRen.PelraNex.Mobile.PassengerApp.Entites.LocalDatabase;
using QuateRen.PelraNex.Mobile.PassengerApp.Managers;
using Mopups.Services;
using CommonPaymentModeType = QuateRen.PelraNex.Mobile.Common.Entities.CommonMobileEnumValues.PaymentModeType;
using MainScreenViewUIMode = QuateRen.PelraNex.Mobile.PassengerApp.Entites.PassengerAppEnumValues.MainScreenViewUIMode;

namespace QuateRen.PelraNex.Mobile.PassengerApp.ViewModels
{
    public partial class MainScreenViewModel : ViewModel
    {
        /// <summary>
        /// Static, so every instance of this view model shares one value, and it starts as null.
        /// </summary>
        private static DateTime? _firstAppearDate = null;

        #region Driver and car

        #region Driver profile picture

        /// <summary>
        /// The two button visibility properties are computed by switching on UIMode, so they are
        /// re-notified only when the mode really changes.
        /// </summary>
        public MainScreenViewUIMode UIMode
        {
            get { return _uiMode; }
            set
            {
                if (SetProperty(ref _uiMode, value))
                {
                    NotifyPropertyChanged(() => IsOrderBackButtonVisible);
                    NotifyPropertyChanged(() => IsOrderEscapeButtonVisible);
                }
            }
        }

        public bool LastPollWasSuccess
        {
            get { return _lastPollWasSuccess; }
            set { SetProperty(ref _lastPollWasSuccess, value); }
        }

        /// <summary>
        /// The two dependent properties are notified on every set, even when SetProperty finds the
        /// path unchanged, because the file at that path may have appeared or been removed since
        /// the last check.
        /// </summary>
        public string ProfileImage
        {
            get { return _profileImage; }
            set
            {
                SetProperty(ref _profileImage, value);

                NotifyPropertyChanged(() => HasProfilePicture);
                NotifyPropertyChanged(() => ProfilePictureSmallButtonImagePath);
            }
        }

        /// <summary>
        /// Treats ProfileImage as a file path and checks the file system on each read; a null or
        /// empty path gives false. If the check throws, the error is logged and true is returned,
        /// so the UI behaves as if a picture exists.
        /// </summary>
        public bool HasProfilePicture
        {
            get
            {
                try
                {
                    return File.Exists(ProfileImage);
                }
                catch (Exception ex)
                {
                    MobileLogger.Instance.LogException(ex, "Could not determine, the user has profile picture, or not. Exception occured");
                    return true;
                }
            }
        }

        /// <summary>
        /// Returns an image resource name: the camera icon when a picture file exists, otherwise
        /// the other resource.
        /// </summary>
        public string ProfilePictureSmallButtonImagePath
        {
            get
            {
                if (HasProfilePicture)
                    return "icon_profile_camera";
                else
                    return "profilkep_hozzaadas_plus";
            }
        }
        #endregion

        /// <summary>
        /// Initials and FullName are computed from both names, so they are raised by string name
        /// only when this value changes.
        /// </summary>
        public string FirstName
        {
            get { return _firstName; }
            set
            {
                if (SetProperty(ref _firstName, value))
                {
                    NotifyPropertyChanged("Initials");
                    NotifyPropertyChanged("FullName");
                }
            }
        }

        /// <summary>
        /// Same notification pattern as FirstName, since both computed name properties also read
        /// LastName.
        /// </summary>
        public string LastName
        {
            get { return _lastName; }
            set
            {
                if (SetProperty(ref _lastName, value))
                {
                    NotifyPropertyChanged("Initials");
                    NotifyPropertyChanged("FullName");
                }
            }
        }

        /// <summary>
        /// Takes the first letter of each name, upper-cased; Math.Min lets an empty name give an
        /// empty piece, and a null name short-circuits to nothing. Example: "anna" and "kiss" give
        /// "AK"; a null FirstName with "kiss" gives "K".
        /// </summary>
        public string Initials => $"{FirstName?.ToUpper()?.Substring(0, Math.Min(1, FirstName.Length))}{LastName?.ToUpper()?.Substring(0, Math.Min(1, LastName.Length))}";

        /// <summary>
        /// The space is always present, so a null LastName with "Anna" gives "Anna " and two null
        /// names give a single space.
        /// </summary>
        public string FullName => $"{FirstName} {LastName}";

        #endregion

        #region Addresses

        /// <summary>
        /// Runs in a fixed order: a service area check that treats a null address or id as 0, then
        /// the store with the nearby taxi lookup, then the out-of-service-area handling, then the
        /// display text. Example: going from an address in area 5 to null compares 5 with 0 and
        /// resets the cached date.
        /// </summary>
        public UIAddress FromAddress
        {
            get { return _fromAddress; }
            set
            {
                if ((_fromAddress?.ServiceAreaId ?? 0) != (value?.ServiceAreaId ?? 0))
                {
                    //Clear next terms and conditions when service area changing
                    _passengerAppPreferenceCache.PublishedNextTermsAndConditionsActivationDate = DateTime.MinValue;
                }

                // The nearby taxi lookup runs only when SetProperty reports a change, so setting
                // the same address again does not fetch again.
                if (SetProperty(ref _fromAddress, value))
                {
                    GetNearTaxiLocationsForFromAddress();
                }
                // Unlike the taxi lookup, this call and the text update below run on every set,
                // including repeats of the same address and null.
                HandleOutOfServiceAreaForAddress(value);

                // Keeps the bound text in step with the chosen address; a null address clears the
                // text.
                FromAddressString = value?.DisplayName;
            }
        }

        /// <summary>
        /// Has a public setter of its own, so the text can differ from FromAddress.DisplayName
        /// until the next time FromAddress is set.
        /// </summary>
        public string FromAddressString
        {
            get { return _fromAddressString; }
            set { SetProperty(ref _fromAddressString, value); }
        }

        /// <summary>
        /// Unlike FromAddress, this does no service area check or taxi lookup; it only stores the
        /// value and refreshes its text.
        /// </summary>
        public UIAddress ToAddress
        {
            get { return _toAddress; }
            set
            {
                SetProperty(ref _toAddress, value);

                ToAddressString = value?.DisplayName;
            }
        }

        public string ToAddressString
        {
            get { return _toAddressString; }
            set { SetProperty(ref _toAddressString, value); }
        }

        #endregion

        #region Map
        /// <summary>
        /// Static, so locking on it serializes correction count updates across every instance of
        /// the view model.
        /// </summary>
        private static readonly object _gpsCorrectionCountLockObject = new object();
        /// <summary>
        /// Static lock object, likewise shared by every instance.
        /// </summary>
        private static readonly object _isGpsCorrectionRunningLockObject = new object();

        public Microsoft.Maui.Devices.Sensors.Location MapCenterPosition
        {
            get { return _mapCenterPosition; }
            set { SetProperty(ref _mapCenterPosition, value); }
        }
        /// <summary>
        /// The setter ignores a null span or one equal to the current span, then compares only the
        /// center coordinates; a missing current span counts as center 0,0. A span with the same
        /// center but a different size is not stored. Example: current center (47.5, 19.0), new
        /// span at that same center with a wider radius, so only the "no differences" message is
        /// logged.
        /// </summary>
        public Microsoft.Maui.Maps.MapSpan CustomMapSpan
        {
            get { return _customMapSpan; }
            set
            {
                if (value == null || EqualityComparer<Microsoft.Maui.Maps.MapSpan>.Default.Equals(CustomMapSpan, value))
                {
                    MobileLogger.Instance.LogDebug("GPS", "NO GPS CORRECTION - NEW GPS NULL OR SAME");
                    return;
                }

                var valueLatitude = value?.Center.Latitude ?? 0;
                var valueLongitude = value?.Center.Longitude ?? 0;


                var currentLatitude = CustomMapSpan?.Center.Latitude ?? 0;
                var currentLongitude = CustomMapSpan?.Center.Longitude ?? 0;

                if (valueLatitude != currentLatitude || valueLongitude != currentLongitude)
                {
                    //Datarace ellen
                    lock (_gpsCorrectionCountLockObject)
                        _gpsCorrectionCount++;


                    // Only the counter increment runs inside the lock; the store and the log lines
                    // that follow are outside it.
                    SetProperty(ref _customMapSpan, value);

                    MobileLogger.Instance.LogDebug("GPS", "GPS CORRECTION");
                    MobileLogger.Instance.LogDebug("GPS", $"GPS CORRECTION MAPMOVEDCOUNT: {_gpsCorrectionCount}");
                }
                else
                {
                    MobileLogger.Instance.LogDebug("GPS", "NO GPS CORRECTION - NO GPS DIFFERENCES");
                }

            }


        }

        public ObservableCollection<DisplayableMapElement> DisplayableMapElements
        {
            get { return _displayableMapElements; }
            set { SetProperty(ref _displayableMapElements, value); }
        }
        #endregion

        #region Offered services
        public ObservableCollection<OrdererCarTypeSelectorItem> AvailableOffers
        {
            get { return _availableOffers; }
            set { SetProperty(ref _availableOffers, value); }
        }

        /// <summary>
        /// Null is ignored, so the selection cannot be cleared through this setter. Each change
        /// restarts a quiet period, and OnSelectedOfferChanged runs once 750 ms pass with no new
        /// pick. The first tick is 1500 ms after the burst starts. Example: picks at 0 ms and 1000
        /// ms; the 1500 ms tick sees 1000 + 750 = 1750 still ahead and keeps the timer running; the
        /// 3000 ms tick fires with the offer picked at 1000 ms.
        /// </summary>
        public OrdererCarTypeSelectorItem SelectedOffer
        {
            get { return _selectedOffer; }
            set
            {
                if (value == null)
                    return;

                if (SetProperty(ref _selectedOffer, value))
                {
                    NotifyPropertyChanged(() => SelectedOfferTimeString);

                    if (_lastOfferSelectionDateTime == null)
                    {
                        // The timer only starts when no burst is pending, so rapid picks share one
                        // timer. It is taken from the current thread's dispatcher, so this setter
                        // needs a thread that has one.
                        Dispatcher.GetForCurrentThread().StartTimer(TimeSpan.FromMilliseconds(1500), () =>
                        {
                            // Returning false stops the timer; returning true makes it tick again
                            // after another 1500 ms.
                            if (_lastOfferSelectionDateTime == null)
                                return false;

                            var diffMilliseconds = _lastOfferSelectionDateTime.Value.AddMilliseconds(750);
                            if (diffMilliseconds > DateTime.Now)
                                return true;

                            _lastOfferSelectionDateTime = null;

                            // This passes the offer selected last in the burst, so a later pick
                            // within the window is the one handled.
                            OnSelectedOfferChanged(_selectedOffer);

                            return false;
                        });
                    }

                    // Set after the timer check on every change, so each pick within a burst moves
                    // the end of the quiet period forward.
                    _lastOfferSelectionDateTime = DateTime.Now;
                }
            }
        }

        /// <summary>
        /// Reads the backing field directly and is refreshed by the SelectedOffer setter.
        /// </summary>
        public string SelectedOfferTimeString => _selectedOffer?.OfferedTimeString;

        public ObservableCollection<BankCardLite> AvailableBankCards
        {
            get { return _availableBankCards; }
            set { SetProperty(ref _availableBankCards, value); }
        }

        /// <summary>
        /// HasB2BPaymentMode is raised only when the whole collection is replaced; adding items to
        /// the existing collection does not raise it.
        /// </summary>
        public ObservableCollection<B2BPaymentOptionLite> AvailableB2BOptions
        {
            get { return _availableB2BOptions; }
            set
            {
                if (SetProperty(ref _availableB2BOptions, value))
                {
                    NotifyPropertyChanged(() => HasB2BPaymentMode);
                }
            }
        }

        /// <summary>
        /// After a change, marks exactly which available items look selected. Card picks match by
        /// ServerID, B2B picks match by the AssetId of the B2B data, and null or any other mode
        /// selects the cash items. A null or empty list returns early, but the new value has
        /// already been stored.
        /// </summary>
        public PaymentModeItem SelectedPaymentModeItem
        {
            get { return _selectedPaymentModeItem; }
            set
            {
                if (SetProperty(ref _selectedPaymentModeItem, value))
                {
                    if (AvailablePaymentModes == null || !AvailablePaymentModes.Any())
                        return;

                    foreach (var availablePaymentModeItem in AvailablePaymentModes)
                    {
                        if (value != null && value.PaymentMode == CommonPaymentModeType.Card)
                        {
                            availablePaymentModeItem.IsSelected = value.ServerID == availablePaymentModeItem.ServerID;
                        }
                        else if (value != null && value.PaymentMode == CommonPaymentModeType.B2B)
                        {
                            // Example: a B2B pick with AssetId 7 selects only items whose B2B data
                            // has AssetId 7; an item without B2B data compares null with 7 and is
                            // cleared.
                            availablePaymentModeItem.IsSelected = availablePaymentModeItem.B2BPaymentData?.AssetId == value.B2BPaymentData?.AssetId;
                        }
                        else
                        {
                            availablePaymentModeItem.IsSelected = availablePaymentModeItem?.PaymentMode == CommonPaymentModeType.Cash;
                        }
                    }
                }
            }
        }
        public ObservableCollection<PaymentModeItem> AvailablePaymentModes
        {
            get { return _availablePaymentModes; }
            set { SetProperty(ref _availablePaymentModes, value); }
        }

        public ObservableCollection<VoucherLite> AvailableVouchers
        {
            get { return _availableVouchers; }
            set
            {

                // CanSelectVoucher reads this collection, so it is re-notified when the collection
                // is replaced.
                if (SetProperty(ref _availableVouchers, value))
                {
                    NotifyPropertyChanged(() => CanSelectVoucher);
                }
            }
        }

        public VoucherLite SelectedVoucher
        {
            get { return _selectedVoucher; }
            set
            {

                // HaveSelectedVoucher is derived from this value, so it is re-notified on change.
                if (SetProperty(ref _selectedVoucher, value))
                {
                    NotifyPropertyChanged(() => HaveSelectedVoucher);
                }
            }
        }

        public bool HaveSelectedVoucher => SelectedVoucher != null;
        /// <summary>
        /// False both when the list is null and when it is empty.
        /// </summary>
        public bool CanSelectVoucher => AvailableVouchers?.Any() ?? false;

        public ObservableCollection<AbilityLite> AvailableCarAbilities
        {
            get { return _availableCarAbilities; }
            set { SetProperty(ref _availableCarAbilities, value); }
        }

        public ObservableCollection<MultiAbilityItem> AvailableExtraAbilities
        {
            get { return _availableExtraAbilities; }
            set { SetProperty(ref _availableExtraAbilities, value); }
        }

        /// <summary>
        /// Builds a new list on each read: the selected offer's driver ability id, if any, plus the
        /// ServerIDs of the selected extra abilities, with duplicates removed. Example: driver
        /// ability 3 with extras 3 and 8 selected gives [3, 8]. AvailableExtraAbilities must not be
        /// null here, or the Where call throws.
        /// </summary>
        public List<long> SelectedAllAbilityIDs
        {
            get
            {
                var allAbilities = new List<long>();
                if (SelectedOffer?.DriverAbilityId != null)
                {
                    allAbilities.Add(SelectedOffer.DriverAbilityId.Value);
                }
                allAbilities.AddRange(AvailableExtraAbilities.Where(z => z.IsSelected).Select(z => z.ServerID));

                return allAbilities.Distinct().ToList();
            }
        }
        #endregion

        #region Favourite addresses 
        public ObservableCollection<UIFavouriteAddress> DisplayableFavouriteAddresses
        {
            get { return _displayableFavouriteAddresses; }
            set { SetProperty(ref _displayableFavouriteAddresses, value); }
        }

        /// <summary>
        /// OnSelectedFavouriteAddressChanged runs on every set, even when the value is unchanged or
        /// null.
        /// </summary>
        public UIFavouriteAddress SelectedFavouriteAddress
        {
            get
            {
                return _selectedFavouriteAddress;
            }
            set
            {
                SetProperty(ref _selectedFavouriteAddress, value);
                OnSelectedFavouriteAddressChanged();
            }
        }
        #endregion
        public ObservableCollection<PassengerAppMapPin> DisplayableMapPins
        {
            get { return _displayablePins; }
            set { SetProperty(ref _displayablePins, value); }
        }

        public string NoteToDriver
        {
            get { return _noteToDriver; }
            set { SetProperty(ref _noteToDriver, value); }
        }

        public Tariff CurrentTariff
        {
            get { return _currentTariff; }
            set { SetProperty(ref _currentTariff, value); }
        }

        public int AvailablePassengerSeatForSelectedOfferCarType
        {
            get { return _availablePassengerSeatForSelectedOfferCarType; }
            set { SetProperty(ref _availablePassengerSeatForSelectedOfferCarType, value); }
        }

        public int AvailableLuggageSpaceForSelectedOfferCarType
        {
            get { return _availableLuggageSpaceForSelectedOfferCarType; }
            set { SetProperty(ref _availableLuggageSpaceForSelectedOfferCarType, value); }
        }

        public bool OrderSummaryIsExpanded
        {
            get { return _orderSummaryIsExpanded; }
            set { SetProperty(ref _orderSummaryIsExpanded, value); }
        }

        /// <summary>
        /// Resolved through Resolver on each read rather than kept in a field.
        /// </summary>
        public BadgeManager BadgeManager => Resolver.Resolve<BadgeManager>();

        #region About

        public bool IsDeviceIdVisible
        {
            get { return _isDeviceIdVisible; }
            set { SetProperty(ref _isDeviceIdVisible, value); }
        }

        public string DeviceId
        {
            get { return _deviceId; }
            set { SetProperty(ref _deviceId, value); }
        }

        public string Version
        {
            get { return _version; }
            set { SetProperty(ref _version, value); }
        }
        #endregion

        public bool IsPassengerPositionInitialized
        {
            get { return _isPassengerPositionInitialized; }
            set { SetProperty(ref _isPassengerPositionInitialized, value); }
        }


        /// <summary>
        /// True only when the app runs on iOS.
        /// </summary>
        public bool IsMoveMapToUserCurrentPositionAvailable => DeviceInfo.Platform == DevicePlatform.iOS;

        public NavigateToUserPositionRequest NavigateToUserPositionRequest
        {
            get { return _navigateToUserPositionRequest; }
            set { SetProperty(ref _navigateToUserPositionRequest, value); }
        }

        public ObservableCollection<PreviousRideElement> PreviousRides
        {
            get { return _previousRides; }
            set { SetProperty(ref _previousRides, value); }
        }

        public string AbilityAndNoteToDriver
        {
            get { return _abilityAndNoteToDriver; }

            set { SetProperty(ref _abilityAndNoteToDriver, value); }
        }

        /// <summary>
        /// Recomputed from UIMode: hidden while selecting an address or outside the service area,
        /// shown in every other mode.
        /// </summary>
        public bool IsOrderBackButtonVisible
        {
            get
            {
                switch (UIMode)
                {
                    case MainScreenViewUIMode.AddressSelecting:
                    case MainScreenViewUIMode.OutOfServiceArea:
                        return false;
                    default:
                        return true;
                }
            }
        }

        public bool HasB2BPaymentMode => AvailableB2BOptions?.Any() ?? false;

        /// <summary>
        /// Hidden in the same two modes as the back button, and also in the ability and voucher
        /// selectors.
        /// </summary>
        public bool IsOrderEscapeButtonVisible
        {
            get
            {
                switch (UIMode)
                {
                    case MainScreenViewUIMode.AddressSelecting:
                    case MainScreenViewUIMode.OutOfServiceArea:
                    case MainScreenViewUIMode.AbilitySelector:
                    case MainScreenViewUIMode.VoucherSelector:
                        return false;
                    default:
                        return true;
                }
            }
        }

        #region Open sub menus
        /// <summary>
        /// async void, so any failure must be caught here; the catch reports it through the runtime
        /// error handler. The UI lock covers only the opening of the modal. Return from the modal
        /// is handled by the OnFinancesModalExited callback given to the finances view model.
        /// </summary>
        private async void OpenFinancesModal()
        {
            try
            {
                await LockUserInterfaceAsync();

                MobileLogger.Instance.LogInfo("MainScreenViewModel at OpenFinancesModal: Opening FinancesViewModel in modal dialog");

                await Navigation.PushModalAsync<FinancesViewModel>(
                    (vm, v) =>
                    {
                        vm.Initalize(OnFinancesModalExited);
                    },
                    true
                    );

            }
            catch (Exception ex)
            {
                CommonRuntimeErrorHandler.HandleRuntimeException(ex, "MainScreenViewModel at OpenFinancesModal: Could not open FinancesViewModel, exception occured.", "MainScreenMasterErrorOnOpenFinances");
            }
            finally { UnlockUserInterfaceAsync(); }
        }

        /// <summary>
        /// Same lock, push and unlock sequence as the finances modal, with OnSettingsPageExited run
        /// through the callback passed to the settings view model.
        /// </summary>
        private async void OpenSettingsModal()
        {
            try
            {
                await LockUserInterfaceAsync();

                MobileLogger.Instance.LogInfo("MainScreenViewModel at OpenSettingsModal: Opening SettingsViewModel in modal dialog");

                await Navigation.PushModalAsync<SettingsViewModel>((vm, v) =>
                {
                    vm.Initalize(() =>
                    {
                        OnSettingsPageExited();
                    });
                },
                    true
                    );
            }
            catch (Exception ex)
            {
                CommonRuntimeErrorHandler.HandleRuntimeException(ex, "MainScreenViewModel at OpenSettingsModal: Could not open SettingsViewModel, exception occured.", "MainScreenViewModelMasterErrorOpenSettings");
            }
            finally { UnlockUserInterfaceAsync(); }
        }

        /// <summary>
        /// Same sequence again, but the promotion view model is initialized without a callback, so
        /// nothing here runs when it closes.
        /// </summary>
        private async void OpenPromoCodeShareModal()
        {
            try
            {
                await LockUserInterfaceAsync();

                MobileLogger.Instance.LogInfo("MainScreenViewModel at OpenPromoCodeShareModal: Opening PromotionShareCodeViewModel in modal dialog");

                await Navigation.PushModalAsync<PromotionShareCodeViewModel>(
                    (vm, v) =>
                    {
                        vm.Initalize();
                    },
                    true
                    );

            }
            catch (Exception ex)
            {
                CommonRuntimeErrorHandler.HandleRuntimeException(ex, "MainScreenViewModel at OpenPromoCodeShareModal: Could not open PromotionShareCodeViewModel, exception occured.", "MainScreenViewModelMasterErrorOpenSettings");
            }
            finally { UnlockUserInterfaceAsync(); }
        }

        /// <summary>
        /// Returns a Task instead of void, so callers can await the opening of the modal; the
        /// unlock in finally is also awaited.
        /// </summary>
        private async Task OpenPreordersModal()
        {
            try
            {
                await LockUserInterfaceAsync();

                MobileLogger.Instance.LogInfo("MainScreenViewModel at OpenPreordersModal: Opening PreorderListViewModel in modal dialog");

                await Navigation.PushModalAsync<PreorderListViewModel>(
                    (vm, v) =>
                    {
                        vm.Initialize();
                    },
                    true
                    );
            }
            catch (Exception ex)
            {
                CommonRuntimeErrorHandler.HandleRuntimeException(ex, "MainScreenViewModel at OpenPreordersModal: Could not open PreorderListViewModel, exception occured.", "BirdieV2_MainScreenViewModelMasterErrorOpenPreorders");
            }
            finally { await UnlockUserInterfaceAsync(); }
        }

        #endregion
    }
}
