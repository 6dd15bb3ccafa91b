/*
 * Backs a developer screen with sample data and commands that exercise app services one at a time.
 * The constructor fills the country dropdown from AddressHelper.Countries, selects its first
 * entry, and builds four identical sample offers. The other collections are left for a view or
 * test to assign. Each command is built the first time its property is read and reused after that.
 * Most handlers write a status text to State before and after calling a resolved manager, a cache,
 * the dialog helper or navigation.
 */
using System.Collections.ObjectModel;
using QuateRen.PelraNex.Mobile.Common.Entities;
using QuateRen.PelraNex.Mobile.Common.IOC;
using QuateRen.PelraNex.Mobile.Common.Logging;
using QuateRen.PelraNex.Mobile.Common.UIHelpers;
using QuateRen.PelraNex.Mobile.Common.ViewModels;
using QuateRen.PelraNex.Mobile.PassengerApp.Cache;
using QuateRen.PelraNex.Mobile.PassengerApp.Entites;
using QuateRen.PelraNex.Mobile.PassengerApp.Managers;
using QuateRen.PelraNex.Mobile.PassengerApp.Views;
using QuateRen.PelraNex.ServiceData;
using Microsoft.Maui.Controls.Maps;
using Mopups.Services;

namespace QuateRen.PelraNex.Mobile.PassengerApp.ViewModels
{
    /// <summary>
    /// This viewmodel is used for running examples.
    /// </summary>
    public class DEVELOPERVIEWMODEL : ViewModel
    {
        /// <summary>
        /// Replaced as a whole through the setter. The constructor copies the items of
        /// AddressHelper.Countries into a new collection, so changes to this collection leave that
        /// source untouched.
        /// </summary>
        private ObservableCollection<CountryChooserItem> _countryChooserItems;
        /// <summary>
        /// ItemsSource for CountryChooser DropDown
        /// </summary>
        public ObservableCollection<CountryChooserItem> CountryChooserItems
        {
            get { return _countryChooserItems; }
            set { SetProperty(ref _countryChooserItems, value); }
        }

        /// <summary>
        /// The constructor sets this to the first entry of CountryChooserItems.
        /// </summary>
        private CountryChooserItem _selectedCountry;

        /// <summary>
        /// Currently selected country for CounryChooser DropDown
        /// </summary>
        public CountryChooserItem SelectedCountry
        {
            get { return _selectedCountry; }
            set { SetProperty(ref _selectedCountry, value); }
        }

        public DEVELOPERVIEWMODEL()
        {
            MobileLogger.Instance.LogInfo("DEVELOPERVIEWMODEL constructed.");
            // State holds the status text of the last action, and the command handlers overwrite
            // it, so this is only the starting value.
            State = "State: Ready for work";

            // The collection constructor throws ArgumentNullException if AddressHelper.Countries
            // is null. First below throws InvalidOperationException if the list is empty, because
            // the ?. only guards against a null collection, not an empty one.
            CountryChooserItems = new ObservableCollection<CountryChooserItem>(AddressHelper.Countries);
            SelectedCountry = CountryChooserItems?.First();

            // Four entries with the same values serve as list sample data: fares from 1000 to 2000
            // huf, 200 m away, offered for 120 s, all with driver ability 7. OfferTime is read
            // from DateTime.Now as each initializer runs, so it records construction time.
            var availableOffers = new List<OrdererCarTypeSelectorItem>()
            {
                new OrdererCarTypeSelectorItem()
                {
                    DriverAbilityId = 7,
                    CarTypeDescription = "auto",
                    DistanceInMeter = 200,
                    Currency = "huf",
                    HighestOfferedFare = 2000,
                    LowestOfferedFare = 1000,
                    IsAvailable = true,
                    OfferedTimeInSec = 120,
                    OfferTime = DateTime.Now,
                },new OrdererCarTypeSelectorItem()
                {
                    DriverAbilityId = 7,
                    CarTypeDescription = "auto",
                    DistanceInMeter = 200,
                    Currency = "huf",
                    HighestOfferedFare = 2000,
                    LowestOfferedFare = 1000,
                    IsAvailable = true,
                    OfferedTimeInSec = 120,
                    OfferTime = DateTime.Now,
                },new OrdererCarTypeSelectorItem()
                {
                    DriverAbilityId = 7,
                    CarTypeDescription = "auto",
                    DistanceInMeter = 200,
                    Currency = "huf",
                    HighestOfferedFare = 2000,
                    LowestOfferedFare = 1000,
                    IsAvailable = true,
                    OfferedTimeInSec = 120,
                    OfferTime = DateTime.Now,
                },new OrdererCarTypeSelectorItem()
                {
                    DriverAbilityId = 7,
                    CarTypeDescription = "auto",
                    DistanceInMeter = 200,
                    Currency = "huf",
                    HighestOfferedFare = 2000,
                    LowestOfferedFare = 1000,
                    IsAvailable = true,
                    OfferedTimeInSec = 120,
                    OfferTime = DateTime.Now,
                }

            };
            // Target-typed new wraps the list in an ObservableCollection that holds copies of the
            // four item references.
            AvailableOffers = new(availableOffers);
        }

        private ObservableCollection<QuateRen.PelraNex.Mobile.PassengerApp.Entites.OrdererCarTypeSelectorItem> _availableOffers;
        /// <summary>
        /// List of the available offers
        /// </summary>
        public ObservableCollection<QuateRen.PelraNex.Mobile.PassengerApp.Entites.OrdererCarTypeSelectorItem> AvailableOffers
        {
            get { return _availableOffers; }
            set { SetProperty(ref _availableOffers, value); }
        }

        private bool _isExpandLayoutExpanded;

        public bool IsExpandLayoutExpanded
        {
            get { return _isExpandLayoutExpanded; }
            set { SetProperty(ref _isExpandLayoutExpanded, value); }
        }

        private string _state;

        public string State
        {
            get { return _state; }
            set { SetProperty(ref _state, value); }
        }

        private Command _launchApplicationCommand;
        /// <summary>
        /// Command invokes launch application experience
        /// </summary>
        public Command LaunchApplicationCommand
        {
            // Lazy: the Command is created on the first read and the same instance is returned
            // afterwards, so a binding always receives one command object.
            get { return _launchApplicationCommand ?? (_launchApplicationCommand = new Command(LaunchApplication)); }
        }

        private Command _dialogTester;
        /// <summary>
        /// Command shows a test alert dialog
        /// </summary>
        public Command DialogTester
        {
            get { return _dialogTester ?? (_dialogTester = new Command(TestDialgo)); }
        }

        /// <summary>
        /// Shows a fixed alert whose texts are literals rather than translation keys. The awaited
        /// dialog result is not used.
        /// </summary>
        private async void TestDialgo(object obj)
        {
            await DialogHelper.DisplayAlertDialog("WrappedHeader", "This is a body", "Alrighty");
        }

        private Command _deleteStoredDataCommand;
        /// <summary>
        /// Command deletes the stored preferences data
        /// </summary>
        public Command DeleteStoredDataCommand
        {
            get { return _deleteStoredDataCommand ?? (_deleteStoredDataCommand = new Command(DeleteStoredData)); }
        }

        private Command _loginCommand;
        /// <summary>
        /// Performs Login
        /// </summary>
        public Command LoginCommand
        {
            get { return _loginCommand ?? (_loginCommand = new Command(DoTheLoginWork)); }
        }

        private Command _jumpToMainscreenCommand;

        public Command JumpToMainScreenCommand
        {
            get
            {
                return _jumpToMainscreenCommand ??
                       (_jumpToMainscreenCommand = new Command(JumpTomainScreen));
            }
        }

        private Command _autocompleteCommand;

        public Command AutocompleteCommand
        {
            get
            {
                return _autocompleteCommand ??
                    (_autocompleteCommand = new Command(AutoCompleteOpen));
            }
        }

        private void AutoCompleteOpen(object obj)
        {
            // All four arguments are null, so the selector opens with no callback, no preset
            // address and no known location. The returned task is not awaited, so this method
            // returns before the modal push completes.
            Navigation.PushModalAsync<AutoCompleteSelectorViewModel>((vm, v) => vm.Initalize(
                callBackAction: null, predefinedAddress: null, lastKnownUserLocationLatitude: null, lastKnownUserLocationLongitude: null));
        }

        private async void JumpTomainScreen(object obj)
        {
        }

        /// <summary>
        /// Items, MultiAbilityItems, TestCarTypes, TestFavouritePlaces, TestPaymentModes,
        /// TestGeocodeResults and TestVouchers are not filled by the constructor. They stay null
        /// until something assigns them through their setters.
        /// </summary>
        private ObservableCollection<ListBoxItem<KeyValuePair<int, string>>> testItems;

        public ObservableCollection<ListBoxItem<KeyValuePair<int, string>>> Items
        {
            get { return testItems; }
            set { SetProperty(ref testItems, value); }
        }

        private ObservableCollection<MultiAbilityItem> multiAbilityItems;

        public ObservableCollection<MultiAbilityItem> MultiAbilityItems
        {
            get { return multiAbilityItems; }
            set { SetProperty(ref multiAbilityItems, value); }
        }


        private ObservableCollection<ExampleCarTypeSelectorItem> _testCarTypes;

        /// <summary>
        /// Possible car types to order
        /// </summary>
        public ObservableCollection<ExampleCarTypeSelectorItem> TestCarTypes
        {
            get { return _testCarTypes; }
            set { SetProperty(ref _testCarTypes, value); }
        }

        private ObservableCollection<UIFavouriteAddress> testFavouritePlaces;

        public ObservableCollection<UIFavouriteAddress> TestFavouritePlaces
        {
            get { return testFavouritePlaces; }
            set { SetProperty(ref testFavouritePlaces, value); }
        }

        private ObservableCollection<PaymentModeItem> testPaymentModes;

        public ObservableCollection<PaymentModeItem> TestPaymentModes
        {
            get { return testPaymentModes; }
            set { SetProperty(ref testPaymentModes, value); }
        }

        private ObservableCollection<GeocodeResult> testGeocodeResults;

        public ObservableCollection<GeocodeResult> TestGeocodeResults
        {
            get { return testGeocodeResults; }
            set { SetProperty(ref testGeocodeResults, value); }
        }

        private ObservableCollection<Voucher> testVouchers;

        public ObservableCollection<Voucher> TestVouchers
        {
            get { return testVouchers; }
            set { SetProperty(ref testVouchers, value); }
        }

        private Command _displayPreferencesCommand;

        public Command DisplayPreferencesCommand
        {
            get { return _displayPreferencesCommand ?? (_displayPreferencesCommand = new Command(DisplayPreferences)); }
        }

        private Command _testCommand;

        public Command TestCommand
        {
            // canExecute always returns true. Each run writes a new GUID into State, so repeated
            // taps produce different text.
            get
            { return _testCommand ?? (_testCommand = new Command(() => { State = "TestCommandSucessed: " + Guid.NewGuid().ToString(); }, () => true)); }
        }

        private bool _testBool;

        public bool TestBool
        {
            get { return _testBool; }
            set { SetProperty(ref _testBool, value); }
        }

        private void DisplayPreferences(object obj)
        {
            MobileLogger.Instance.LogInfo("DEVELOPERVIEWMODEL: DisplayPreferences");
            // LogPreferences is called synchronously between the two State updates. If it throws,
            // this method has no catch, and State keeps "Logging preferences".
            State = "Logging preferences";
            Resolver.Resolve<PassengerAppPreferenceCache>().LogPreferences();
            State = "Logging preferences successed";
        }

        private async void DoTheLoginWork(object obj)
        {
            MobileLogger.Instance.LogInfo("DEVELOPERVIEWMODEL: DoTheLoginWork");
            State = "Logging in.";
            // The login result is not inspected, so the final State text only says the process
            // ended, whatever the outcome. The LoginManager is resolved again on every run rather
            // than kept in a field.
            await Resolver.Resolve<LoginManager>().LoginCustomerAsync();
            State = "Loggin process finished with unknown result.";
        }

        private void DeleteStoredData(object obj)
        {
            MobileLogger.Instance.LogInfo("DEVELOPERVIEWMODEL: DeleteStoredData");
            State = "Deleting stored data";
            // This follows the same pattern as DisplayPreferences: status text, then the
            // synchronous cache call, then status text again. The cache instance comes from
            // Resolver each time.
            Resolver.Resolve<PassengerAppPreferenceCache>().EraseValues();
            State = "Deleting stored data successed";
        }

        private async void LaunchApplication(object obj)
        {
            MobileLogger.Instance.LogInfo("DEVELOPERVIEWMODEL: LaunchApplication");
            // PushToRoot receives a callback that initializes the LoadingScreenViewModel with no
            // arguments. Nothing here is awaited, so the async method finishes as soon as the call
            // returns.
            Navigation.PushToRoot<LoadingScreenViewModel>((vm, v) => vm.Initalize());
        }
    }
}
