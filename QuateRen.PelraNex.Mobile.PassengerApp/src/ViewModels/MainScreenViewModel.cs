/*
 * Holds the state and commands of the passenger app's main screen: fields back the bound
 * addresses, map view, offers, payment modes, vouchers, car abilities, favourites and profile
 * data, and grouped service references are kept for the screen's other members. Each public
 * command is built on its first get and kept in its backing field, so bindings reuse one instance.
 * The order flow moves through UI modes: AddressSelecting, then CarTypeSelector, then
 * PaymentSelector, with AbilitySelector and VoucherSelector as side steps. GoBackCommand walks
 * that chain one step back, and EscapeOrderCommand jumps straight to address selection. Other
 * commands open modals, move the map or switch the admin and device id displays.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Threading;
using System.Timers;
using Microsoft.Maui.Controls;
using Microsoft.Maui.Devices;
using Microsoft.Maui.Devices.Sensors;
using Microsoft.Maui.Maps;

using QuateRen.PelraNex.Data.Common.TaxisLive;
using QuateRen.PelraNex.Mobile.Common.Interfaces;
using QuateRen.PelraNex.Mobile.Common.Entities.LocalDatabase;
using QuateRen.PelraNex.ServiceData.DTOs.Common;
using QuateRen.PelraNex.Mobile.Common.Logic;
using QuateRen.PelraNex.Mobile.Common.Managers;
using QuateRen.PelraNex.Mobile.Common.Entities;
using QuateRen.PelraNex.Mobile.Common.ViewModels;
using QuateRen.PelraNex.Mobile.Common.Cache;

using QuateRen.PelraNex.Mobile.PassengerApp.Entites;
using QuateRen.PelraNex.Mobile.PassengerApp.Cache;
using QuateRen.PelraNex.Mobile.PassengerApp.Service;
using static QuateRen.PelraNex.Mobile.PassengerApp.Entites.PassengerAppEnumValues;
using QuateRen.PelraNex.Mobile.PassengerApp.Logic;
using static QuateRen.PelraNex.Mobile.Common.Entities.CommonMobileEnumValues;
using QuateRen.PelraNex.Mobile.Common.UIHelpers;
using QuateRen.PelraNex.Mobile.PassengerApp.Entites.LocalDatabase;
namespace QuateRen.PelraNex.Mobile.PassengerApp.ViewModels
{
    public partial class MainScreenViewModel : ViewModel
    {
        //Constants
        private const string InternetErrorTryAgainKey = "InternetErrorTryAgain";
        private const string MainScreenViewModelGeocodingFromAddressKey = "MainScreenViewModelGeocodingFromAddress";
        private const int MinimumDistanceForGeocodingInMeters = 3;

        //Private fields
        private bool _isReverseGeocoding;
        private List<ListNearTaxisDetails> _lastNearTaxiDetails;
        private Location _lastKnownUserLocation;
        private AddressServiceArea _lastGeocodedUserAddress;

        //Services
        private readonly CustomerAPIService _customerApiService;
        private readonly CustomerOrderAPIService _customerOrderApiService;
        private readonly PaymentAPIService _paymentAPIService;
        private readonly LocationManager _locationManager;
        private readonly MapAPIService _mapAPIService;
        private readonly DeviceManager _deviceManager;
        private readonly RuntimeCache _runtimeCache;
        private readonly PassengerAppPreferenceCache _passengerAppPreferenceCache;
        private readonly PermissionPluginManager _permissionManager;
        private readonly IToastDisplayer _toastDisplayer;

        #region fields
        private bool isActiveTermsAndConditionsAccepted;
        /// <summary>
        /// Nullable, so null can mark that no poll task identifier is currently held.
        /// </summary>
        private Guid? _getOfferUpdatesPollTaskIdentifier;
        private int _gpsCorrectionCount;
        #endregion

        private readonly SemaphoreSlim _fromAddressPredictionSetterSemaphore;
        private Location _lastSelectedFromAddressPredictionPosition;
        private OrdererCarTypeSelectorItem _previouslySelectedOffer;
        //Private properties
        private MainScreenViewUIMode _uiMode;

        //Poll states
        private bool _lastPollWasSuccess;


        #region Bindable properties

        private string _profileImage;
        private string _firstName;
        private string _lastName;
        private UIAddress _fromAddress;
        private string _fromAddressString;
        private UIAddress _toAddress;
        private string _toAddressString;



        private Location _mapCenterPosition;
        private MapSpan _customMapSpan;
        private ObservableCollection<DisplayableMapElement> _displayableMapElements;

        private ObservableCollection<OrdererCarTypeSelectorItem> _availableOffers;
        private OrdererCarTypeSelectorItem _selectedOffer;
        private DateTime? _lastOfferSelectionDateTime;

        private ObservableCollection<BankCardLite> _availableBankCards;
        private ObservableCollection<B2BPaymentOptionLite> _availableB2BOptions;

        private PaymentModeItem _selectedPaymentModeItem;
        private ObservableCollection<PaymentModeItem> _availablePaymentModes;

        private ObservableCollection<VoucherLite> _availableVouchers;
        private VoucherLite _selectedVoucher;

        private ObservableCollection<AbilityLite> _availableCarAbilities;
        private ObservableCollection<MultiAbilityItem> _availableExtraAbilities;



        private ObservableCollection<UIFavouriteAddress> _displayableFavouriteAddresses;

        private UIFavouriteAddress _selectedFavouriteAddress;


        private ObservableCollection<PassengerAppMapPin> _displayablePins;

        private string _noteToDriver;

        private Tariff _currentTariff;

        private int _availablePassengerSeatForSelectedOfferCarType;
        private int _availableLuggageSpaceForSelectedOfferCarType;

        private bool _orderSummaryIsExpanded;

        private bool _isDeviceIdVisible;
        private string _deviceId;
        private string _version;
        private bool _isPassengerPositionInitialized;
        private NavigateToUserPositionRequest _navigateToUserPositionRequest;

        #endregion
        #region Public commands and actions

        private Command _presentHamburgerMenuCommand;
        private Command _unpresentHamburgerMenuCommand;
        private Command _masterOpenAboutUsCommand;
        private Command _masterOpenSettingsCommand;
        private Command _masterOpenPromoCodeShareCommand;
        private Command _masterOpenHelpCommand;
        private Command _masterOpenPreviousRidesListCommand;
        private Command _masterOpenPromotionsCommand;
        private Command _masterOpenFavouritePlacesCommand;
        private Command _masterOpenPendingPaymentsCommand;
        private Command _masterOpenFinancesCommand;

        private Command _navigateBackwardsCommand;
        private Command _openRoutePlannerModalForFromAddressCommand;
        private Command _openRoutePlannerModalForToAddressCommand;
        private Command<MapSpan> _onMapMovedCommand;
        private Command<Location> _onMapCenterChangedCommand;
        private Command _orderCarCommand;
        private Command _fromAddressPinBubbleTappedCommand;
        private Command _toAddressPinBubbleTappedCommand;
        private Command _openProfilePageCommand;

        private Command _tryEnterSuperAdminModeCommand;
        private Command _showDeviceIdCommand;

        private Command _logoutCommand;
        private Command _moveMapToUserCurrentPositionCommand;

        private Command _flipOrderSummaryExpansionCommand;

        private Command _continueFromCarTypeSelector;

        private Command<UIFavouriteAddress> _selectFavouriteAddress;

        private Command _openAbilitySelectorCommand;
        private Command _saveAbilitiesCommand;

        private Command<PaymentModeItem> _onPaymentModeSelectedCommand;

        private Command _openVoucherSelectorCommand;
        private Command<VoucherLite> _onVoucherSelectedCommand;

        private Command _goBackCommand;
        private Command _escapeOrderCommand;
        private Command _reorderLastOrderedCommand;

        public Command PresentHamburgerMenuCommand
        {
            // The null-coalescing assignment builds the command only on the first read and returns
            // the stored one afterwards. The canExecute delegate always returns true, so this
            // command never reports itself as disabled. The same pattern is used by the commands
            // below.
            get => _presentHamburgerMenuCommand ?? (_presentHamburgerMenuCommand = new Command(() => PresentHamburgerMenu(), () => { return (true); }));
        }
        public Command UnpresentHamburgerMenuCommand
        {
            get => _unpresentHamburgerMenuCommand ?? (_unpresentHamburgerMenuCommand = new Command(() => UnpresentHamburgerMenu(), () => { return (true); }));
        }
        public Command MasterOpenAboutUsCommand
        {
            get => _masterOpenAboutUsCommand ?? (_masterOpenAboutUsCommand = new Command(() => OpenAboutUsModal(), () => { return (true); }));
        }
        public Command MasterOpenSettingsCommand
        {
            get => _masterOpenSettingsCommand ?? (_masterOpenSettingsCommand = new Command(() => OpenSettingsModal(), () => { return (true); }));
        }
        public Command MasterOpenPromoCodeShareCommand
        {
            get => _masterOpenPromoCodeShareCommand ?? (_masterOpenPromoCodeShareCommand = new Command(() => OpenPromoCodeShareModal(), () => { return (true); }));
        }
        public Command MasterOpenHelpCommand
        {
            get => _masterOpenHelpCommand ?? (_masterOpenHelpCommand = new Command(() => OpenHelpModal(), () => { return (true); }));
        }
        public Command MasterOpenPreviousRidesListCommand
        {
            // No canExecute delegate is passed here, and a MAUI Command without one treats itself
            // as always executable. This matches the commands above that pass a delegate returning
            // true.
            get => _masterOpenPreviousRidesListCommand ?? (_masterOpenPreviousRidesListCommand = new Command(() => OpenPreviousRidesListModal()));
        }

        public Command MasterOpenPromotionsCommand
        {
            get => _masterOpenPromotionsCommand ?? (_masterOpenPromotionsCommand = new Command(() => OpenPromotionsModal()));
        }

        public Command MasterOpenFavouritePlacesCommand
        {
            get => _masterOpenFavouritePlacesCommand ?? (_masterOpenFavouritePlacesCommand = new Command(() => OpenFavouritePlaceManagerModal()));
        }
        public Command MasterOpenPendingPaymentsCommand
        {
            get => _masterOpenPendingPaymentsCommand ?? (_masterOpenPendingPaymentsCommand = new Command(() => OpenPendingPaymentsModal()));
        }

        /// <summary>
        /// Same lazy build-and-store pattern as the properties above, written as an
        /// expression-bodied member.
        /// </summary>
        public Command MasterOpenFinancesCommand => _masterOpenFinancesCommand ?? (_masterOpenFinancesCommand = new Command(() => OpenFinancesModal()));

        Command _masterOpenPreordersCommand;

        public Command NavigateBackwardsCommand
        {
            get => _navigateBackwardsCommand ?? (_navigateBackwardsCommand = new Command(() => OnBackButtonPressed(), () => { return (true); }));
        }

        public Command OpenRoutePlannerModalForFromAddressCommand
        {
            // Both route planner commands open the same planner. Only the RoutePlannerFocusMode
            // argument differs, and it chooses which address entry gets the focus.
            get => _openRoutePlannerModalForFromAddressCommand ?? (_openRoutePlannerModalForFromAddressCommand = new Command(() => OpenRoutePlanner(RoutePlannerFocusMode.FromAddressEntry)));
        }
        public Command OpenRoutePlannerModalForToAddressCommand
        {
            get => _openRoutePlannerModalForToAddressCommand ?? (_openRoutePlannerModalForToAddressCommand = new Command(() => OpenRoutePlanner(RoutePlannerFocusMode.ToAddressEntry)));
        }
        public Command<MapSpan> OnMapMovedCommand
        {
            // Bound as a method group. The MapSpan argument is whatever command parameter the map
            // binding supplies when the map moves.
            get => _onMapMovedCommand ?? (_onMapMovedCommand = new Command<MapSpan>(OnMapMoved));
        }

        public Command<Location> OnMapCenterChangedCommand
        {
            get => _onMapCenterChangedCommand ?? (_onMapCenterChangedCommand = new Command<Location>(OnMapCenterChanged));
        }

        public Command OrderCarCommand
        {
            get => _orderCarCommand ?? (_orderCarCommand = new Command(OnCarOrdered));
        }

        public Command FromAddressPinBubbleTappedCommand
        {
            get => _fromAddressPinBubbleTappedCommand ?? (_fromAddressPinBubbleTappedCommand = new Command(OnFromAddressBubbleTapped));
        }


        public Command ToAddressPinBubbleTappedCommand
        {
            get => _toAddressPinBubbleTappedCommand ?? (_toAddressPinBubbleTappedCommand = new Command(OnToAddressBubbleTapped));
        }




        //****profile picture click handler region
        public Command OpenProfilePageCommand
        {
            get => _openProfilePageCommand ?? (_openProfilePageCommand = new Command(OpenProfilePage));
        }
        //****profile picture click handler region

        //****log out and super admin region
        public Command TryEnterSuperAdminModeCommand
        {
            // Calls the admin screen helper with null as its first argument and a callback. When
            // that callback is invoked, it wipes the app data and restarts the app.
            get => _tryEnterSuperAdminModeCommand ?? (_tryEnterSuperAdminModeCommand = new Command(() => DeviceAdministratorLogic.TryShowSuperAdminScreen(null, (() =>
            {
                ApplicationLogic.WipeDataAndRestartApp();
            })), () => { return (true); }));
        }

        public Command ShowDeviceIdCommand
        {
            // Only sets the flag to true. Nothing in these commands sets it back to false, so the
            // device id stays visible after it has been shown.
            get => _showDeviceIdCommand ?? (_showDeviceIdCommand = new Command(() => IsDeviceIdVisible = true, () => { return true; }));
        }

        public Command LogoutCommand
        {
            get => _logoutCommand ?? (_logoutCommand = new Command(() => Logout()));
        }

        public Command MoveMapToUserCurrentPositionCommand
        {
            get => _moveMapToUserCurrentPositionCommand ?? (_moveMapToUserCurrentPositionCommand = new Command(() => MoveMapToUserCurrentPositionAsync()));
        }
        //****log out and super admin region

        public Command FlipOrderSummaryExpansionCommand
        {
            // Toggles the current value, so two executions leave the summary as it was before.
            get => _flipOrderSummaryExpansionCommand ?? (_flipOrderSummaryExpansionCommand = new Command(() => OrderSummaryIsExpanded = !OrderSummaryIsExpanded));
        }

        public Command ContinueFromCarTypeSelector
        {
            // Advances from car type selection to payment selection. If no offer is selected but
            // offers exist, the first one is chosen. For example, with offers A and B and nothing
            // selected, A becomes SelectedOffer. If AvailableOffers is null or empty and nothing
            // is selected, both checks fail, and the command changes nothing and stays in the
            // current mode.
            get => _continueFromCarTypeSelector ?? (_continueFromCarTypeSelector = new Command(() =>
            {
                if (SelectedOffer is null && AvailableOffers?.Any() == true)
                {
                    SelectedOffer = AvailableOffers.First();
                }

                if (SelectedOffer is not null)
                {
                    // FinancialLogic's default payment mode wins. If it is null, the first
                    // available mode of type Card is used. If AvailablePaymentModes is null or has
                    // no card entry, the selection becomes null, and the UI mode still switches to
                    // PaymentSelector.
                    SelectedPaymentModeItem = FinancialLogic.GetDefaultPaymentMode() ??
                                              AvailablePaymentModes?.FirstOrDefault(z => z.PaymentMode == PaymentModeType.Card);
                    ChangeUIMode(MainScreenViewUIMode.PaymentSelector);
                }
            }));
        }
        public Command<UIFavouriteAddress> SelectFavouriteAddress
        {
            get => _selectFavouriteAddress ?? (_selectFavouriteAddress = new Command<UIFavouriteAddress>((UIFavouriteAddress address) =>
            {
                // A null parameter is ignored, so the previous favourite stays selected instead of
                // being cleared.
                if (address is not null)
                {
                    SelectedFavouriteAddress = address;
                }
            }));
        }

        /// <summary>
        /// Only switches the UI mode. GoBackCommand later maps AbilitySelector back to
        /// CarTypeSelector.
        /// </summary>
        public Command OpenAbilitySelectorCommand => _openAbilitySelectorCommand ?? (_openAbilitySelectorCommand = new Command(() => ChangeUIMode(MainScreenViewUIMode.AbilitySelector)));

        /// <summary>
        /// Saving is handed entirely to OnAbilitiesChanged. Any UI mode change after saving has to
        /// come from that method.
        /// </summary>
        public Command SaveAbilitiesCommand => _saveAbilitiesCommand ?? (_saveAbilitiesCommand = new Command(() => OnAbilitiesChanged()));

        public Command<PaymentModeItem> OnPaymentModeSelectedCommand
        {
            get => _onPaymentModeSelectedCommand ?? (_onPaymentModeSelectedCommand = new Command<PaymentModeItem>((PaymentModeItem paymentmode) =>
            {
                // The parameter is stored as given, with no null check.
                // OnPaymentModeAndVoucherSelectedByUser then runs without any UI mode change,
                // unlike voucher selection, which also returns to PaymentSelector.
                SelectedPaymentModeItem = paymentmode;
                OnPaymentModeAndVoucherSelectedByUser();
            }));
        }

        public Command OpenVoucherSelectorCommand => _openVoucherSelectorCommand ?? (_openVoucherSelectorCommand = new Command(() =>
        {
            // Vouchers can only be chosen with card payment. With any other mode, or none selected
            // yet, an alert is shown and the UI mode stays as it is.
            if (SelectedPaymentModeItem?.PaymentMode is not PaymentModeType.Card) //only show alert if the user want to select voucher and the selectedpaymentmode is not card
            {
                // The alert's title, body and confirm button text are each looked up by key for
                // the current culture through the translation manager in the IOC container.
                DialogHelper.DisplayAlertDialog(TranslationManager.InstanceInIOCContainer.GetTranslationByKeyForCurrentCulture("MainScreenViewModelVoucherAlertTitle"), TranslationManager.InstanceInIOCContainer.GetTranslationByKeyForCurrentCulture("MainScreenViewModelVoucherUseVoucherChangeOnCashPaymentBody"), TranslationManager.InstanceInIOCContainer.GetTranslationByKeyForCurrentCulture("MainScreenViewModelVoucherAlertConfirm"));
            }
            else
            {
                ChangeUIMode(MainScreenViewUIMode.VoucherSelector);
            }
        }));
        public Command<VoucherLite> OnVoucherSelectedCommand
        {
            get => _onVoucherSelectedCommand ?? (_onVoucherSelectedCommand = new Command<VoucherLite>((VoucherLite voucher) =>
            {
                // The voucher is taken as given, with no null check, unlike
                // SelectFavouriteAddress. The mode returns to PaymentSelector before
                // OnPaymentModeAndVoucherSelectedByUser runs, so that handler runs with
                // PaymentSelector already set.
                SelectedVoucher = voucher;
                ChangeUIMode(MainScreenViewUIMode.PaymentSelector);
                OnPaymentModeAndVoucherSelectedByUser();
            }));
        }
        public Command GoBackCommand => _goBackCommand ?? (_goBackCommand = new Command(() =>
        {
            // Maps each mode to the one before it in the flow. For example, VoucherSelector goes
            // to PaymentSelector, and AbilitySelector goes to CarTypeSelector. Any other mode,
            // AddressSelecting included, falls back to AddressSelecting, so going back from the
            // first step stays there.
            MainScreenViewUIMode nextUIMode = UIMode switch
            {
                MainScreenViewUIMode.CarTypeSelector => MainScreenViewUIMode.AddressSelecting,
                MainScreenViewUIMode.PaymentSelector => MainScreenViewUIMode.CarTypeSelector,
                MainScreenViewUIMode.AbilitySelector => MainScreenViewUIMode.CarTypeSelector,
                MainScreenViewUIMode.VoucherSelector => MainScreenViewUIMode.PaymentSelector,
                _ => MainScreenViewUIMode.AddressSelecting,
            };
            // UIMode is read here before ChangeUIMode runs, so the check still sees the mode being
            // left. Only when leaving car type selection is the destination dropped and the map
            // recentred on the pickup address.
            if (UIMode is MainScreenViewUIMode.CarTypeSelector)
            {
                // For this reference type, default is null, so this clears the destination just as
                // EscapeOrderCommand does.
                ToAddress = default;
                MoveMapCenterTo(FromAddress);
            }
            ChangeUIMode(nextUIMode);
        }));
        public Command EscapeOrderCommand => _escapeOrderCommand ?? (_escapeOrderCommand = new Command(() =>
        {
            // Unlike GoBackCommand, this jumps to AddressSelecting from any mode in one step. The
            // mode is changed first, and then the destination is cleared and the map is recentred
            // on FromAddress.
            ChangeUIMode(MainScreenViewUIMode.AddressSelecting);
            ToAddress = null;
            MoveMapCenterTo(FromAddress);
        }));


        Command<QuateRen.PelraNex.Mobile.PassengerApp.Entites.PreviousRideElement> _selectPreviousAddressCommand;

        private string _abilityAndNoteToDriver;
        private ObservableCollection<PreviousRideElement> _previousRides;
        #endregion
    }
}
