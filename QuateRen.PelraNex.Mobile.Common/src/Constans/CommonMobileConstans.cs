/*
 * Shared settings for the mobile client: server base addresses, API controller paths, timings for
 * sending logs and audit logs, local database file names, animation defaults, push-notification
 * payload keys and a country code for billing. Values are either const, which the compiler copies
 * into each calling assembly, or static readonly where the type cannot be a constant (Easing,
 * TimeSpan) or where the value should be read at runtime. The one method builds the path of the
 * unhandled-exception log at call time.
 */
namespace QuateRen.PelraNex.Mobile.Common.Constans
{
    public class CommonMobileConstans
    {
        /// <summary>
        /// Holds the same address as DistributorServerProduction, so the default server is
        /// production unless a caller picks another constant.
        /// </summary>
        public const string DefaultDistributorServerUrl = "https://services.dispatch-server.example:8080";

        public const string DistributorServerEducation = "https://www.payment-portal.example:16595";

        public const string DistributorServerProduction = "https://services.dispatch-server.example:8080";
        public const string DistributorServerDevTest = "https://services.dispatch-server.example:48081";
        public const long TaxiBrandID = 1;

        /// <summary>
        /// Each controller path starts and ends with a slash, so it can be joined to a server
        /// address that has no trailing slash and then followed directly by an action name.
        /// </summary>
        public const string CustomerControllerPath = "/api/Customer/";
        public const string CustomerOrderControllerPath = "/api/CustomerOrder/";
        public const string DriverControllerPath = "/api/Driver/";
        public const string DriverOrderControllerPath = "/api/DriverOrder/";
        public const string TechnicalControllerPath = "/api/Technical/";
        public const string MapControllerPath = "/api/Map/";
        public const string PaymentControllerPath = "/api/Payment/";

        /// <summary>
        /// The sleep thresholds below are in milliseconds. After a successful send the sender waits
        /// 200, after a failed one 3000, and when no log is found it waits 5000.
        /// </summary>
        public const int LogSenderMaximumLogPacketSize = 20;
        public const int LogsSenderNoLogFoundSleepThresholdInMilisec = 5000;
        public const int AuditLogsSenderThresholdInMilisec = 5000;
        public const int AuditLogRecordsCountToSend = 100;
        public const int LogSenderSuccessSendSleepThresholdInMilisec = 200;
        public const int LogSenderUnsuccessSendSleepThresholdInMilisec = 3000;

        /// <summary>
        /// Both database names are bare file names with no folder, so the code that opens them
        /// decides where they live.
        /// </summary>
        public const string LoggingDatabaseFilePath = "LoggingDB.db3";
        public const string AuditLogLocalDatabaseFilePath = "AuditLog.db3";

        /// <summary>
        /// These are uint because the framework's fade animation methods take their length in
        /// milliseconds as uint. Fading in takes 300 and fading out takes 150.
        /// </summary>
        public const uint DefaultFadeInAnimationLength = 300;
        public const uint DefaultFadeOutAnimationLength = 150; 
        public static readonly Easing DefaultEasingForFadeInAnimation = Easing.Linear;
        public static readonly Easing DefaultEasingForFadeOutAnimation = Easing.Linear;

        /// <summary>
        /// TimeSpan cannot be a const, so this and the other TimeSpan values are static readonly
        /// and are created when the class is first used.
        /// </summary>
        public static readonly TimeSpan DoubleButtonPressHandlingIgnoreTime = TimeSpan.FromSeconds(1);

        public const int AutoNotificationDismissForMessagesInSeconds = 5;
        public const string PushNotificationPushNotificationTypeKey = "MessageType";
        public const int MinimumMapZoomDistanceInMeters = 350;

        public const string AndroidForegroundServicePermissionString = "android.permission.FOREGROUND_SERVICE";
        public const int CornerRadiusCalculationMagicNumber = 6;

        public const int HTTPCommunicatorClientTimeoutInSec = 25;

        public static readonly TimeSpan MaximumLogKeepInterval = TimeSpan.FromDays(14);
        public static readonly TimeSpan LoggingLastExceptionDateIncreaseForSend = TimeSpan.FromHours(1);

        public const string CommonMobileSharedAssemblyName = "QuateRen.PelraNex.Mobile.Common";

        /// <summary>
        /// A method instead of a constant, because the documents folder is only known on the device
        /// at runtime. The path is rebuilt on each call.
        /// </summary>
        public static string GetUnhandledExceptionFilePath()
        {
            return Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.MyDocuments), "UnhandledException.log"); 
        }

        public const string RideChangeSoundFileName = "ridechange_notif.mp3";

        public const float ServiceAreaGoogleMapZoomLevel = 10f;
        public const double DefaultMapZoomInMeters = 500;
        public const bool IsLogSendingByTimestampIntervalEnabled = false;
        public const string PanelShouldRemeasureItself = "RemeasurePanel";
        public const string RegistrationViewFocusChangeRequestKey = "RegistrationViewFocusChangeRequest";
        public const string ChatMessageAddedEvent = "ChatMessageAdded";
        
        /// <summary>
        /// Key names used in Firebase Cloud Messaging notification payloads.
        /// </summary>
        public const string FirebaseCloudMessagingTitleKey = "title";
        public const string FirebaseCloudMessagingTextKey = "text";
        public const string FirebaseCloudMessagingSubtitleKey = "subtitle";
        public const string FirebaseCloudMessagingMessageKey = "message";
        public const string FirebaseCloudMessagingBodyKey = "body";
        public const string FirebaseCloudMessagingAlertKey = "alert";
        public const string FirebaseCloudMessagingIdKey = "id";
        public const string FirebaseCloudMessagingTagKey = "tag";
        public const string FirebaseCloudMessagingActionKey = "click_action";
        public const string FirebaseCloudMessagingCategoryKey = "category";
        public const string FirebaseCloudMessagingNotificationCategoryKey = "notification_category";
        public const string FirebaseCloudMessagingUseFullIntentKey = "use_full_intent";
        public const string FirebaseCloudMessagingOnGoingKey = "ongoing";
        public const string FirebaseCloudMessagingSilentKey = "silent";
        public const string FirebaseCloudMessagingActionNotificationIdKey = "action_notification_id";
        public const string FirebaseCloudMessagingActionNotificationTagKey = "action_notification_tag";
        public const string FirebaseCloudMessagingActionIdentifierKey = "action_identifier";
        public const string FirebaseCloudMessagingColorKey = "color";
        public const string FirebaseCloudMessagingIconKey = "icon";
        public const string FirebaseCloudMessagingLargeIconKey = "large_icon";
        public const string FirebaseCloudMessagingSoundKey = "sound";
        public const string FirebaseCloudMessagingPriorityKey = "priority";
        public const string FirebaseCloudMessagingChannelIdKey = "channel_id";
        public const string FirebaseCloudMessagingShowWhenKey = "show_when";

        /// <summary>
        /// These differ in case from the "title" and "message" keys above, so they are separate
        /// keys and not aliases of them.
        /// </summary>
        public const string FirebaseCloudMessagingCustomTitleKey = "Title";
        public const string FirebaseCloudMessagingCustomBodyKey = "Message";

        /// <summary>
        /// Static readonly instead of const, so callers read the value at runtime and do not carry
        /// a compiled-in copy.
        /// </summary>
        public static readonly string DefaultCountryCodeForBillingInformation = "HU";
    }
}
