using System;
using System.IO;

namespace QuateRen.PelraNex.Mobile.PassengerApp.Constans
{
    /// <summary>
    /// Shared timing, distance and size settings for the passenger app. The suffix of each name
    /// gives its unit (Milisec, Sec, Minute, Days, Meter), and callers rely on that unit.
    /// </summary>
    public class PassengerAppConstans
    {
        /// <summary>
        /// The profile picture sits at one fixed file name under the app's local data folder, so a
        /// new picture overwrites the old one.
        /// </summary>
        public static readonly string ProfilePicturePath = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), "user_profile_picture.JPG");

        /// <summary>
        /// Splash screen dummy work time in miliseconds.
        /// </summary>
        public const int SplashScreenDummyWorkInMilisec = 1500;

        /// <summary>
        /// Polling frequency in seconds
        /// </summary>
        public const int BankCardAddStatusPollingInSec = 3;

        /// <summary>
        /// Delay for the AddCardResultViewModel before returning on successful card registration
        /// </summary>
        public const int BankCardAddScreenDelayInSec = 5;

        /// <summary>
        /// Delay for the AddCardResultViewModel before returning on failed card registration
        /// </summary>
        public const int BankCardAddScreenFailDelayInSec = 3;


        /// <summary>
        /// Map zoom distance in meters.
        /// </summary>
        public const int MapZoomDistanceInMeters = 500;

        /// <summary>
        /// The default user location map zoom distance in meters.
        /// </summary>
        public const int DefaultUserLocationMapZoomDistanceInMeters = 100;

        /// <summary>
        /// Geocoding gps range in which the gps is considered the same point.
        /// </summary>
        public const int GeocodingSameAddressRangeInMeter = 5;

        /// <summary>
        /// The
        /// Geocoding reverse last geocode request time threshold lower bound. This is just a multipler tester client app serves
        /// us with ~35 milisec delay on any phone and maximum tolerated map move delay at low end apps where geocode is requested
        /// aferewards is this x + x / 2.
        /// </summary>
        public const int GeocodingReverseLastMoveRequestedLowerTimeIncrementerInMilisec = 500;

        /// <summary>
        /// The
        /// Geocoding reverse last geocode request time threshold higher bound. This is just a multipler tester client app serves
        /// us with ~35 milisec delay on any phone and maximum tolerated map move delay at low end apps where geocode is requested
        /// aferewards is this x.
        /// </summary>
        public const int GeocodingReverseLastMoveRequestedHigherTimeIncrementerInMilisec = 1000;

        /// <summary>
        /// The
        /// Geocoding reverse last geocode request ignore threshold in miliseconds.
        /// </summary>
        public const int GeocodingReverseLastGeocodeRequestIgnoreThresoldInMilisec = 1000;

        /// <summary>
        /// Database name and file name on disk on device.
        /// </summary>
        public const string PassengerAppLocalDatabaseFilePath = "PassengerDatabase.db3";


        /// <summary>
        /// If the user taps the order button before x time threshold and no geocode was received, geocode request will
        /// be send.
        /// </summary>
        public const int MainScreenViewModelScheduledWorkThresholdInSec = 10;

        /// <summary>
        /// Geolocation we used might have a small error and sometimes the closest geocode service area might be recalculated to some false geocode in other service area
        /// hence we need to ignore it. This is how many seconds we ignore the choice to be popped up again for the user and for ignoring.
        /// </summary>
        public const int MainScreenViewModelDifferentServiceAreaDisplayAlertDialogIgnoreTimeInSec = 12;

        /// <summary>
        /// On main screen we only enable drawing the route if the user location and the from address location is at least 20 meters away.
        /// </summary>
        public const int MainScreenViewModelCurveDrawMinimumDistanceBetweenFromAddressAndUserLocationInMeter = 20;

        /// <summary>
        /// In miliseconds.
        /// </summary>
        public const int OrderSuccessViewModelPageSwitchDelayInMilisec = 1500;

        /// <summary>
        /// In miliseconds.
        /// </summary>
        public const int TrackerViewModelLocationPollThresholdInMilisec = 2000;

        /// <summary>
        /// Time in second for showing pickup point at screen end.
        /// </summary>
        public const int TrackerViewModelDisplayPickupPointTimeInSec = 10;

        /// <summary>
        /// Minimum distance of user to pickup point to start trying to display it in meters.
        /// </summary>
        public const double TrackerMapPickupPointDisplayIfFarerThanInMeter = 200d;

        /// <summary>
        /// These two string values act as message keys. The sender and the receiver must use the
        /// same constant for the hamburger menu to open or close.
        /// </summary>
        public const string PresentHamburgerMenu = "PRESENT_HAMBURGERMENU";

        public const string UnPresentHamburgerMenu = "UNPRESENT_HAMBURGERMENU";

        /// <summary>
        /// Registration login state poll interval in miliseconds.
        /// </summary>
        public const int RegistrationViewModelPollLoginStateIntervalInMiliseconds = 1500;

        /// <summary>
        /// Registration SMS resend interval in seconds.
        /// </summary>
        public const int DefaultRegistrationSMSResendIntervalInSeconds = 60;

        /// <summary>
        /// The registration code length is a digit count, not a time. A 4 means the screen expects
        /// four characters.
        /// </summary>
        public const int DefaultRegistrationSMSRegistrationCodeLength = 4;

        /// <summary>
        /// These strings are compared against the outcome of a card update. A change here has to
        /// match the value the other side produces.
        /// </summary>
        public const string DefaultSimplePayLiveUpdateTimeoutMagicString = "liveupdatefailed";

        public const string DefaultSimplePayLiveUpdateSuccessMagicString = "liveupdatesuccess";

        /// <summary>
        /// This distance is in meters, so 800 means 0.8 km.
        /// </summary>
        public const double DefaultMinimumDistanceToOrderInMeter = 800;

        public const double DefaultMapCenterCoordinateLatitude = 47.497913;

        public const double DefaultMapCenterCoordinateLongitude = 19.040236;

        /// <summary>
        /// Default poll interval for ride state polling precision.
        /// </summary>
        public const int DefaultRideStatePollThresoldInSec = 2;

        /// <summary>
        /// Default offer updates poll interval for polling threshold in seconds.
        /// </summary>
        public const int DefaultOfferUpdatesPollThresoldInSec = 2;

        /// <summary>
        /// The
        /// Default map inactivity refresh threshold in minutes.
        /// </summary>
        public const int DefaultMapInactivityRefreshThresoldInMinute = 1;

        /// <summary>
        /// Default poll interval for driver info polling precission.
        /// </summary>
        public const int DefaultDriverInfoPollThresoldInSec = 3;

        /// <summary>
        /// In days.
        /// </summary>
        public const int RatingSendIntervalInDays = 31;

        /// <summary>
        /// Minimum timeout in miliseconds for sending an autocomplete request by Google Maps API.
        /// </summary>
        public const int RoutePlannerViewModelAutoCompleteThresholdInMilisec = 300;

        /// <summary>
        /// Minimum timeout in miliseconds for sending an autocomplete request by Google Maps API.
        /// </summary>
        public const int AddressAutoCompleteViewModelAutoCompleteThresholdInMilisec = 500;

        /// <summary>
        /// The default driver profile image reference is a placeholder only not shown in case driver has profile image.
        /// </summary>
        public const string DefaultDriverProfileImage = "kombi_aktiv_bk";

        /// <summary>
        /// The autocomplete session token update interval in miliseconds.
        /// </summary>
        public const int AutoCompleteSessionTokenUpdateInterval = 5000;

        /// <summary>
        /// The main screen view model pushpins right distance on X axis in meters.
        /// </summary>
        public const int MainScreenViewModelPushPinsToRightDistanceOnXAxisInMeters = 10000;

        /// <summary>
        /// The main screen view model pushpins top or bottom distance on Y axis in meters.
        /// </summary>
        public const int MainScreenViewModelPushPinsToTopOrBottomDistanceOnYAxisInMeters = 1500;


        /// <summary>
        /// The
        /// Page size for getting the previous rides.
        /// </summary>
        public const int PreviousRidesListPageSize = 10;
        public const string SimplePayPaymentDocumentURL = "http://simplepartner.hu/PaymentService/Fizetesi_tajekoztato.pdf";
        /// <summary>
        /// This value is in minutes. With 30, a preorder is held to the threshold of half an hour.
        /// </summary>
        public const int PreorderMinTimePassThresholdInMinutes = 30;

    }
}
