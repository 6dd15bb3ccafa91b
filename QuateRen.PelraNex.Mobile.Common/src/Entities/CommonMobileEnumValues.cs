namespace QuateRen.PelraNex.Mobile.Common.Entities
{
  /// <summary>
  /// The enums are nested types, so other files import them with using static.
  /// </summary>
  public class CommonMobileEnumValues
  {
    /// <summary>
    /// Explicit values. Renumbering changes what any stored or transmitted number maps to.
    /// </summary>
    public enum ApplicationType
    {
      /// <summary>
      /// A sofőr alkalmazása
      /// </summary>
      DriverApp = 0,

      /// <summary>
      /// Hívó alkalmazás
      /// </summary>
      PassengerApp = 1
    }

    public enum CommonRuntimeCacheKeys
    {
      CommunicationAlertDialogAlreadyDisplayed
    }

    /// <summary>
    /// A Rater megjelenítésének méretének meghatározása.
    /// </summary>
    public enum RaterSize
    {
      Small,
      Big
    }

    /// <summary>
    /// A RatingPopup kettő UI módot támogat. A hívó alkalmazás esetén megjelenő RaterStars UI mód, és a sofőr alkalmazás által használandó Commentary UI opció.
    /// </summary>
    public enum RatingPopupUIMode
    {
      RaterStars,
      Commentary,
    }

    /// <summary>
    /// Válaszadásra szolgáló gombok értelmezése.
    /// </summary>
    public enum MultiPurposeDialogResult
    {
      /// <summary>
      /// Yes is 0, so an unassigned result reads as Yes, not as Dismissed.
      /// </summary>
      Yes,
      No,
      Dismissed
    }

    /// <summary>
    /// Lehetséges fizetési módok a megrendelés leadása során.
    /// </summary>
    public enum PaymentModeType
    {
      /// <summary>
      /// Explicit values. Keep them stable, because renumbering changes the meaning of any
      /// persisted or transmitted number.
      /// </summary>
      Card = 0,
      Cash = 1,
      B2B = 2,
      Paypal,
      DigiVoucher
    }

    /// <summary>
    /// CommonMobileMappers maps this type to and from CustomerAssetType and PaymentAssetType. A new
    /// member needs a case there, or those methods throw.
    /// </summary>
    public enum B2BPaymentOptionType
    {
      Card,
      CustomerCode
    }

    /// <summary>
    /// A push értesítések típusai.
    /// </summary>
    public enum PushNotificationType
    {
      /// <summary>
      /// CommonMobileMappers parses these by member name, so renaming a member breaks parsing of
      /// that string. Numbering starts at 1, so the default value 0 is not a member.
      /// </summary>
      TextMessage = 1,
      NewRide = 2,
      RideDeclined = 3,
      DriverIsLate = 4,
      PassengerCalled = 5,
      PaymentRefused = 6,
      PendingPaymentAccepted = 7,
      PendingPaymentRefused = 8,
      DriverArrived = 9,
      RideRatingRequired = 10,
      AcceptRideShare = 11,
      DeclineRideShare = 12,
      StartRideShare = 13,
      TechnicalChatMessage = 14,
      CentralMessage = 15,
      UpcomingRateSetChange = 16,
      RateSetChanged = 17,
      LostLuggageCase = 18,
      DriverDeletionFromSystem = 19,
      LostLuggageCaseClose = 20,
      TaxipayChange = 21,
      RideChanges = 22,
      ResignRide = 23,
      PassengerRegistrationDeleted = 24,
      PassengerAccountSuspended = 25,
      TextMessageFromServer = 26,
      RideAcceptanceFailurePenaltyDeleted = 27,
      PenaltyReviewed = 28,
      PushNotificationTester = 29,
      RideAccepted = 30,
      DriverCompleted
    }

    /// <summary>
    /// Indicates the criticality of the push notification.
    /// </summary>
    public enum NotificationPriority
    {
      /// <summary>
      /// Starts at 1, so default(NotificationPriority) is not a defined member.
      /// </summary>
      High = 1,
      Normal = 2
    }

    /// <summary>
    /// Event log-oknak a log típusa.
    /// </summary>
    public enum LogType
    {
      Debug = 0,
      Communication = 1,
      DeviceInfo = 2,
      Info = 3,
      Warning = 4,
      Error = 5,
      Exception = 6
    }

    /// <summary>
    /// Event log-ok között lehetséges akciók típusa.
    /// </summary>
    public enum AuditGeneralActionType
    {
      /// <summary>
      /// The Description text, not the member name, is the readable label, and the two often
      /// differ.
      /// </summary>
      [Description("Page appeared")]
      PageInitalization = 0,

      [Description("Page navigation")]
      PageNavigation = 1,

      [Description("Show modal")]
      PushModal = 2,

      [Description("Close modal")]
      PopModal = 3,

      [Description("Error occured")]
      RuntimeException = 4,

      [Description("Data validation failed")]
      DataValidationError = 5,

      [Description("Data inconsistency detected")]
      InconsistentDataError = 6,

      [Description("Button pressed")]
      ButtonPress = 7,

      [Description("API call started")]
      ApiCallStarted = 8,

      [Description("API response success")]
      ApiResponseSuccess = 9,

      [Description("API response unsuccess")]
      ApiResponseUnsuccess = 10,

      [Description("API call exception")]
      ApiCallException = 11,

      [Description("SignalR error occured")]
      SignalRError = 12,

      [Description("SignalR connection slow")]
      SignalRConnectionSlow = 13,

      [Description("SignalR state changed")]
      SignalRStateChanged = 14,

      [Description("SignalR received")]
      SignalRReceived = 15,

      [Description("SignalR reconnecting")]
      SignalRReconnecting = 16,

      [Description("SignalR reconnected")]
      SignalRReconnected = 17
    }

    /// <summary>
    /// Implicit values follow declaration order, from Good 0 to Disconnected 3. Inserting a member
    /// shifts the numbers of the members after it.
    /// </summary>
    public enum ConnectionQuality
    {
      Good,
      Fair,
      Poor,
      Disconnected
    }

    /// <summary>
    /// Undefined is declared last, so its value is 2, and the default value 0 is SquareRound, not
    /// Undefined.
    /// </summary>
    public enum CornerRadiusReCalculateMode
    {
      SquareRound,
      PerfectlyRounded,
      Undefined
    }

    public enum GroupedRideGroupingType
    {
      /// <summary>
      /// Starts at 1, so 0 is not a grouping type.
      /// </summary>
      SameStart = 1,
      SameDestination = 2,
    }

    /// <summary>
    /// A nyelv típusokat tartalmazó enum.
    /// </summary>
    public enum Language
    {
      Hungarian = 0,

      English = 1
    }

    /// <summary>
    /// A szövegsúlyokat megadó enum.
    /// </summary>
    public enum TextWeight
    {
      Regular = 0,
      Bold = 1
    }

    public enum TurnedOffServiceType
    {
      InternetAccess,
      LocationAccess
    }

    /// <summary>
    /// Az egyes kedvenc címpont típusok: home, work és egyéb.
    /// </summary>
    public enum FavouritePlaceType
    {
      Home,
      Work,
      Other
    }

    /// <summary>
    /// Az adott kérésre adott válasz üzenet, bejövő, avagy kimenő.
    /// </summary>
    public enum MessageDirection
    {
      Incoming,
      Outgoing
    }

    /// <summary>
    /// A térképen megjelenő pinek lehetséges típusai.
    /// </summary>
    public enum MapPinType
    {
      Driver,
      FreeDriver,
      FromAddress,
      ToAddress,
      User,
      Bubble,
      RideTracking_Vehicle
    }

    /// <summary>
    /// Lehetséges animation opciók a map-re.
    /// </summary>
    public enum MoveAnimationOptions
    {
      Center,
      Left,
      Right,
      Top,
      Bottom
    }

    /// <summary>
    /// A padding oldalait megadó, kombinálható enum.
    /// </summary>
    [Flags]
    public enum PaddingSide
    {
      /// <summary>
      /// Each side is a separate bit, so sides combine with |. All is 15, the union of the four
      /// sides. A new side needs the next bit, 16, and All must be updated.
      /// </summary>
      Left = 1,
      Top = 2,
      Right = 4,
      Bottom = 8,
      All = 15
    }

    /// <summary>
    /// Numbering runs from CalendarPermission 1 to NotificationPermission 17. The members are
    /// listed in descending order, but their values are explicit, so source order does not matter.
    /// A new member needs an unused number.
    /// </summary>
    public enum RuntimePermissionType
    {
      //
      // Summary:
      //     Android 13-tól, permission for posting notifications.
      NotificationPermission = 17,

      //
      // Summary:
      //     Android foreground service use on Android 14.
      ForegroundServicePermission = 16,

      //
      // Summary:
      //     Permission for speech related services.
      SpeechPermission = 15,

      //
      // Summary:
      //     Permission for accessing storage.
      StoragePermission = 14,

      //
      // Summary:
      //     Permission for sending sms messages.
      SmsPermission = 13,

      //
      // Summary:
      //     Permission for using sensors.
      SensorsPermission = 12,

      //
      // Summary:
      //     Permission for reminders.
      RemindersPermission = 11,

      //
      // Summary:
      //     Permission for getting photos.
      PhotosPermission = 10,

      //
      // Summary:
      //     Permission for phone related services.
      PhonePermission = 9,

      //
      // Summary:
      //     Permission for using microphone.
      MicrophonePermission = 8,

      //
      // Summary:
      //     Permission for using media library.
      MediaLibraryPermission = 7,

      //
      // Summary:
      //     Permission for using geolocation.
      LocationWhenInUsePermission = 6,

      //
      // Summary:
      //     Permission for using geolocation when in the background.
      LocationAlwaysPermission = 5,

      //
      // Summary:
      //     Permission for using geolocation.
      LocationPermission = 4,

      //
      // Summary:
      //     Permission for accessing contacts.
      ContactsPermission = 3,

      //
      // Summary:
      //     Permission for using camera.
      CameraPermission = 2,

      //
      // Summary:
      //     Permission for accessing calendar.
      CalendarPermission = 1
    }

    public enum RatingEnumName
    {
      CarRating,
      DriverRating
    }
  }
}
