/*
 * Turns push notification payloads into app actions for the passenger side. The two override entry
 * points check that the payload carries a message-type entry, map that text to a
 * PushNotificationType, and pass the matching event and the payload to HandleNotification. One
 * switch covers opened notifications and the other covers notifications received while the app is
 * running. The constructor subscribes a private handler to every event, so raising an event runs
 * the code in this class. Those handlers read ids and text from the payload's Data dictionary,
 * then call the ride, rating, payment and application logic, show dialogs or push modal pages.
 * Most failures end in a log entry or a translated error dialog instead of propagating.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using QuateRen.PelraNex.Mobile.Common.Chat;
using QuateRen.PelraNex.Mobile.Common.Configuration;
using QuateRen.PelraNex.Mobile.Common.Entities;
using QuateRen.PelraNex.Mobile.Common.Entities.PushNotification;
using QuateRen.PelraNex.Mobile.Common.Exceptions;
using QuateRen.PelraNex.Mobile.Common.Extensions;
using QuateRen.PelraNex.Mobile.Common.IOC;
using QuateRen.PelraNex.Mobile.Common.Logging;
using QuateRen.PelraNex.Mobile.Common.Managers;
using QuateRen.PelraNex.Mobile.Common.UIHelpers;
using QuateRen.PelraNex.Mobile.Common.ViewModels;
using QuateRen.PelraNex.Mobile.PassengerApp.Logic;
using QuateRen.PelraNex.Mobile.PassengerApp.ViewModels;
using Plugin.FirebasePushNotifications;
using Microsoft.Maui.Controls;
using PushNotificationType = QuateRen.PelraNex.Mobile.Common.Entities.CommonMobileEnumValues.PushNotificationType;

namespace QuateRen.PelraNex.Mobile.PassengerApp.Managers;

/// <summary>
/// Each notification type has one event per path: a "NotificationOpened" event for the opened
/// switch and a "Received" event for the received switch. Some types have an event on both paths,
/// such as TextMessage, DriverArrived, DriverIsLate and the ride share types. The events are
/// public, so other code can subscribe as well. This class's own handlers are attached first in the
/// constructor, so they run before any later subscriber on the same event.
/// </summary>
class PassengerPushNotificationManager : Common.Managers.PushNotificationManager
{
    #region Events related to push notification types to comunicate between manager and logic

    /// <summary>
    /// Namigation argument received from PN notification, when driver arrived to pickup position, sent by logic layer, and handled in navigation layer in app
    /// </summary>
    public event Action<PushNotificationPayloadInfo>? OnDriverArrivedNotificationOpened;
    /// <summary>
    /// Namigation argument received from PN notification, when driver is late to pickup position, sent by logic layer, and handled in navigation layer in app
    /// </summary>
    public event Action<PushNotificationPayloadInfo>? OnDriverIsLateNotificationOpened;
    /// <summary>
    /// Namigation argument received from PN notification, when passenger calls driver that is already arrived to pickup position
    /// </summary>
    public event Action<PushNotificationPayloadInfo>? OnPassengerCalledNotificationOpened;
    /// <summary>
    /// Namigation argument received from PN notification, when payment is refused in completed ride
    /// </summary>
    public event Action<PushNotificationPayloadInfo>? OnPaymentRefusedNotificationOpened;
    /// <summary>
    /// Namigation argument received from PN notification, when text message was sent 
    /// </summary>
    public event Action<PushNotificationPayloadInfo>? OnTextMessageNotificationOpened;
    /// <summary>
    /// Namigation argument received from PN notification, when ride is declined
    /// </summary>
    public event Action<PushNotificationPayloadInfo>? OnRideDeclinedNotificationOpened;
    /// <summary>
    /// Namigation argument received from PN notification, when passenger has a finished ride, that is not rated yet 
    /// </summary>
    public event Action<PushNotificationPayloadInfo>? OnRideRatingRequiredNotificationOpened;
    /// <summary>
    /// Namigation argument received from PN notification, when ride share is accepted
    /// </summary>
    public event Action<PushNotificationPayloadInfo>? OnAcceptRideShareNotificationOpened;
    /// <summary>
    /// Namigation argument received from PN notification, when ride share is declined
    /// </summary>
    public event Action<PushNotificationPayloadInfo>? OnDeclineRideShareNotificationOpened;
    /// <summary>
    /// Namigation argument received from PN notification, other passenger started ours or our added group
    /// </summary>
    public event Action<PushNotificationPayloadInfo>? OnStartRideShareNotificationOpened;
    /// <summary>
    /// Namigation argument received from PN notification, when ride is accepted
    /// </summary>
    public event Action<PushNotificationPayloadInfo>? OnRideAcceptedNotificationOpened;
    /// <summary>
    /// OnTextMessageNotificationRecieved
    /// </summary>
    public event Action<PushNotificationPayloadInfo>? OnTextMessageNotificationRecieved;
    /// <summary>
    /// OnDriverIsLateNotificationRecieved
    /// </summary>
    public event Action<PushNotificationPayloadInfo>? OnDriverIsLateNotificationRecieved;
    /// <summary>
    /// OnDriverArrivedRecieved
    /// </summary>
    public event Action<PushNotificationPayloadInfo>? OnDriverArrivedRecieved;
    /// <summary>
    /// Namigation argument received from PN notification, when other passengers change the distribution of distances sent by another passengers
    /// </summary>
    public event Action<PushNotificationPayloadInfo>? OnRateSetChangedRecieved;
    /// <summary>
    /// Namigation argument received from PN notification, when a lost luggage case is closed
    /// </summary>
    public event Action<PushNotificationPayloadInfo>? OnLostLuggageCaseCloseReceived ;
    /// <summary>
    /// Namigation argument received from PN notification, when a lost luggage case is received
    /// </summary>
    public event Action<PushNotificationPayloadInfo>? OnLostLuggageCaseReceived;
    /// <summary>
    /// Passenger refuses the distribution of costs, received by driver
    /// after ride sharing the person who was defined as the payer by default is not paying, or refusing to pay, for the others
    /// </summary>
    public event Action<PushNotificationPayloadInfo>? OnPaymentRefusedReceived;
    /// <summary>
    /// sent after a passenger accepted let another passenger to pay one or more fees after a main passenger refused to pay for the group
    /// </summary>
    public event Action<PushNotificationPayloadInfo>? OnPendingPaymentAcceptedReceived;
    /// <summary>
    /// sent after a passenger refused to pay after another passenger refused to pay for the group
    /// </summary>
    public event Action<PushNotificationPayloadInfo>? OnPendingPaymentRefusedReceived;
    /// <summary>
    /// Namigation argument received from PN notification, when ride share is accepted
    /// </summary>
    public event Action<PushNotificationPayloadInfo>? OnAcceptRideShareReceived;
    /// <summary>
    /// Namigation argument received from PN notification, when ride share is declined
    /// </summary>
    public event Action<PushNotificationPayloadInfo>? OnDeclineRideShareReceived;
    /// <summary>
    /// Namigation argument received from PN notification, when ride share is started
    /// </summary>
    public event Action<PushNotificationPayloadInfo>? OnStartRideShareReceived;
    /// <summary>
    /// Namigation argument received from PN notification, when passenger changes taxi pay options
    /// </summary>
    public event Action<PushNotificationPayloadInfo>? OnTaxiPayChangeReceived;
    /// <summary>
    /// Namigation argument received from PN notification, when passenger registration is deleted in main server
    /// </summary>
    public event Action<PushNotificationPayloadInfo>? OnPassengerRegistrationDeletedReceived;
    /// <summary>
    /// Namigation argument received from PN notification, when passengers account is suspended ( e.g.: in case os login from another device )
    /// </summary>
    public event Action<PushNotificationPayloadInfo>? OnPassengerAccountSuspendedReceived;
    /// <summary>
    /// Test push notification was opened
    /// </summary>
    public event Action<PushNotificationPayloadInfo>? OnTestPushNotificationOpened;
    /// <summary>
    /// Test push notification was recieved
    /// </summary>
    public event Action<PushNotificationPayloadInfo>? OnTestPushNotificationReceived;
    /// <summary>
    /// Text message from server recieved
    /// </summary>
    public event Action<PushNotificationPayloadInfo>? OnTextMessageFromServerRecieved;
    #endregion Events related to push notification types to comunicate between manager and logic

    /// <summary>
    /// Only wires events to handlers and does no other setup. Handling therefore works as soon as
    /// an instance exists, with no separate initialisation call. Removing a line here leaves that
    /// event raised with no handler from this class.
    /// </summary>
    public PassengerPushNotificationManager()
    {
        #region wire logic events to own

        // The opened events for driver arrived and driver late get handlers that parse ids and
        // hand them to CustomerRideLogic.
        this.OnDriverArrivedNotificationOpened += OnDriverArrivedNotificationOpenedAction;
        this.OnDriverIsLateNotificationOpened += OnDriverIsLateNotificationOpenedAction;
        this.OnPassengerCalledNotificationOpened += PushNotificationManager_OnPassengerCalledNotificationOpened;
        this.OnPaymentRefusedNotificationOpened += PushNotificationManager_OnPaymentRefusedNotificationOpened;
        this.OnTextMessageNotificationOpened += OnTextMessageNotificationOpenedAction;
        this.OnRideDeclinedNotificationOpened += PushNotificationManager_OnRideDeclinedNotificationOpened;
        this.OnRideRatingRequiredNotificationOpened += OnRideRatingRequiredNotificationOpenedAction;
        // Accept and decline share one handler, which reads the message type from the payload
        // again to know which of the two it is serving.
        this.OnAcceptRideShareNotificationOpened += PushNotificationManager_OnAcceptOrDeclineRideShareNotificationOpened;
        this.OnDeclineRideShareNotificationOpened += PushNotificationManager_OnAcceptOrDeclineRideShareNotificationOpened;
        // Opening a ride share start notification leads to the incoming ride share detail modal
        // for the fee sharing id in the payload.
        this.OnStartRideShareNotificationOpened += PushNotificationManager_OnStartRideShareNotificationOpened;
        this.OnRideAcceptedNotificationOpened += PassengerPushNotificationManager_OnRideAcceptedNotificationOpened;
        // The received text message, driver late and driver arrived events all feed a chat message
        // built from the payload into CustomerRideLogic.
        this.OnTextMessageNotificationRecieved+= PassengerPushNotificationManager_OnTextMessageNotificationRecieved;
        this.OnDriverIsLateNotificationRecieved+= PassengerPushNotificationManager_OnDriverIsLateNotificationRecieved;
        this.OnDriverArrivedRecieved += PassengerPushNotificationManager_OnDriverArrivedRecieved;
        this.OnRateSetChangedRecieved+= PassengerPushNotificationManager_OnRateSetChangedRecieved;
        this.OnLostLuggageCaseCloseReceived += PassengerPushNotificationManager_OnBadgeManagerRefreshNeeded;
        this.OnLostLuggageCaseReceived+= PassengerPushNotificationManager_OnBadgeManagerRefreshNeeded;
        this.OnPaymentRefusedReceived+= PassengerPushNotificationManager_OnBadgeManagerRefreshNeeded;
        this.OnPendingPaymentAcceptedReceived += PassengerPushNotificationManager_OnBadgeManagerRefreshNeeded;
        this.OnPendingPaymentRefusedReceived += PassengerPushNotificationManager_OnBadgeManagerRefreshNeeded;
        this.OnAcceptRideShareReceived+= PassengerPushNotificationManager_OnBadgeManagerRefreshNeeded;
        this.OnDeclineRideShareReceived+= PassengerPushNotificationManager_OnBadgeManagerRefreshNeeded;
        this.OnStartRideShareReceived+= PassengerPushNotificationManager_OnBadgeManagerRefreshNeeded;
        // The next handlers react to account-level changes: B2B payment modes, registration
        // deletion and suspension.
        this.OnTaxiPayChangeReceived+= PassengerPushNotificationManager_OnTaxiPayChangeReceived;
        this.OnPassengerRegistrationDeletedReceived += PassengerPushNotificationManager_OnPassengerRegistrationDeletedReceived;
        this.OnPassengerAccountSuspendedReceived += PassengerPushNotificationManager_OnPassengerAccountSuspendedReceived;
        // Test notifications have a handler on both paths, each showing a fixed dialog, so either
        // path can be checked by hand.
        this.OnTestPushNotificationOpened+= PassengerPushNotificationManager_OnTestPushNotificationOpened;
        this.OnTestPushNotificationReceived += PassengerPushNotificationManager_OnTestPushNotificationReceived;
        // Server-sent text messages have only a received event and show the payload's title and
        // message in a dialog.
        this.OnTextMessageFromServerRecieved += PassengerPushNotificationManager_OnTextMessageFromServerRecieved;
        #endregion wire logic events to own
    }
    /// <summary>
    /// Handles a notification the user opened. The payload must carry the message-type key;
    /// otherwise the method only logs a warning. Types without an opened case fall to the default
    /// branch.
    /// </summary>
    public override void OnNotificationOpened(PushNotificationPayloadInfo? e)
    {
        // The check runs in a fixed order: a null payload, then null Data, then a missing type
        // key. Each one short-circuits before Data is indexed. In every one of these cases nothing
        // is raised and the method returns after the warning.
        if (e == null || e.Data == null || !e.Data.ContainsKey(Constants.PushNotificationConfig.MessageTypeDataKey))
        {
            MobileLogger.Instance.LogWarning($"{nameof(PassengerPushNotificationManager)} at {nameof(OnNotificationOpened)}: Notification data or type key is missing.");
            return;
        }

        try
        {
            // Single is safe here because ContainsKey has just confirmed the key. `as string`
            // gives null when the value isn't a string. Any exception from Single, from the
            // mapping, or from a handler run through HandleNotification ends in the catch below
            // and is logged as a conversion failure.
            switch ((e.Data.Single(z => z.Key == Constants.PushNotificationConfig.MessageTypeDataKey).Value as string).MapPushNotificationTypeStringToPushNotificationType())
            {
                // Each case below maps one enum value to its opened event. Adding a type means
                // adding a case here and a handler in the constructor.
                case PushNotificationType.RideDeclined:
                    {
                        HandleNotification(this.OnRideDeclinedNotificationOpened, e);
                        break;
                    }
                case PushNotificationType.TextMessage:
                    {
                        HandleNotification(this.OnTextMessageNotificationOpened, e);
                        break;
                    }
                case PushNotificationType.DriverIsLate:
                    {
                        HandleNotification(this.OnDriverIsLateNotificationOpened, e);
                        break;
                    }
                case PushNotificationType.PassengerCalled:
                    {
                        HandleNotification(this.OnPassengerCalledNotificationOpened, e);
                        break;
                    }
                case PushNotificationType.PaymentRefused:
                    {
                        HandleNotification(this.OnPaymentRefusedNotificationOpened, e);
                        break;
                    }
                // These three types are recognised but do nothing when opened. Because of that
                // they don't reach the unknown-type warning. The two pending payment types are
                // handled on the received path instead.
                case PushNotificationType.DriverCompleted:
                case PushNotificationType.PendingPaymentAccepted:
                case PushNotificationType.PendingPaymentRefused:
                    { break; }
                case PushNotificationType.DriverArrived:
                    {
                        HandleNotification(this.OnDriverArrivedNotificationOpened, e);
                        break;
                    }
                case PushNotificationType.RideRatingRequired:
                    {
                        HandleNotification(this.OnRideRatingRequiredNotificationOpened, e);
                        break;
                    }
                case PushNotificationType.AcceptRideShare:
                    {
                        HandleNotification(this.OnAcceptRideShareNotificationOpened, e);
                        break;
                    }
                case PushNotificationType.DeclineRideShare:
                    {
                        HandleNotification(this.OnDeclineRideShareNotificationOpened, e);
                        break;
                    }
                case PushNotificationType.StartRideShare:
                    {
                        HandleNotification(this.OnStartRideShareNotificationOpened, e);
                        break;
                    }
                case PushNotificationType.PushNotificationTester:
                    {
                        HandleNotification(this.OnTestPushNotificationOpened, e);
                        break;
                    }
                case PushNotificationType.RideAccepted:
                    {
                        HandleNotification(this.OnRideAcceptedNotificationOpened, e);
                        break;
                    }
                // Reached for enum values with no case here, for example RateSetChanged or
                // TaxipayChange arriving as opened notifications. Only a warning is logged.
                default:
                    {
                        MobileLogger.Instance.LogWarning($"{nameof(PassengerPushNotificationManager)} at {nameof(OnNotificationOpened)}: Unknown notification type.");
                        break;
                    }
            }
        }
        catch (Exception ex)
        {
            // The user sees nothing when this catch runs; the failure only goes to the log.
            MobileLogger.Instance.LogException(ex, $"{nameof(PassengerPushNotificationManager)} at {nameof(OnNotificationOpened)}: PushNotification type conversion failed.");
        }
    }
    /// <summary>
    /// Handles a notification that arrived while the app runs, labelled Silent by the region below.
    /// It uses the same guard and mapping as the opened path but a different set of types and
    /// events.
    /// </summary>
    public override void OnNotificationReceived(PushNotificationPayloadInfo e)
    {
        // The payload is logged before validation. `e?.` keeps this line from throwing when the
        // payload itself is null.
        MobileLogger.Instance.LogInfo($"{nameof(PassengerPushNotificationManager)} at {nameof(OnNotificationReceived)}: Push notification received. EventArgs: {e?.ToDebugString()}");
        // Same early-return guard as the opened path: a null payload, null Data or a missing type
        // key only logs a warning.
        if (e == null || e.Data == null || !e.Data.ContainsKey(Constants.PushNotificationConfig.MessageTypeDataKey))
        {
            MobileLogger.Instance.LogWarning($"{nameof(PassengerPushNotificationManager)} at {nameof(OnNotificationReceived)}: Notification data or type key is missing.");
            return;
        }
        try
        {
            // The type text goes through the same Single plus mapping as on the opened path.
            // Failures go to the catch at the end.
            switch ((e.Data.Single(z => z.Key == Constants.PushNotificationConfig.MessageTypeDataKey).Value as string).MapPushNotificationTypeStringToPushNotificationType())
            {
                #region Silent
                // TextMessage, DriverIsLate and DriverArrived raise events whose handlers add an
                // incoming chat message built from the payload.
                case PushNotificationType.TextMessage:
                    {
                        HandleNotification(this.OnTextMessageNotificationRecieved, e);
                        break;
                    }
                case PushNotificationType.DriverIsLate:
                    {
                        HandleNotification(this.OnDriverIsLateNotificationRecieved, e);
                        break;
                    }
                case PushNotificationType.DriverArrived:
                    {
                        HandleNotification(this.OnDriverArrivedRecieved, e);
                        break;
                    }
                // The RateSetChanged handler needs the ride id, rate set change id and message
                // keys in the payload.
                case PushNotificationType.RateSetChanged:
                    {
                        HandleNotification(this.OnRateSetChangedRecieved, e);
                        break;
                    }
                // Both lost luggage types, the payment and pending payment types, and the three
                // ride share types below only trigger a badge counter refresh.
                case PushNotificationType.LostLuggageCaseClose:
                    {
                        HandleNotification(this.OnLostLuggageCaseCloseReceived, e);
                        break;
                    }
                case PushNotificationType.LostLuggageCase:
                    {
                        HandleNotification(this.OnLostLuggageCaseReceived, e);
                        break;
                    }
                case PushNotificationType.PaymentRefused:
                    {
                        HandleNotification(this.OnPaymentRefusedReceived, e);
                        break;
                    }
                case PushNotificationType.PendingPaymentAccepted:
                    {
                        HandleNotification(this.OnPendingPaymentAcceptedReceived, e);
                        break;
                    }
                case PushNotificationType.PendingPaymentRefused:
                    {
                        HandleNotification(this.OnPendingPaymentRefusedReceived, e);
                        break;
                    }
                case PushNotificationType.AcceptRideShare:
                    {
                        HandleNotification(this.OnAcceptRideShareReceived, e);
                        break;
                    }
                case PushNotificationType.DeclineRideShare:
                    {
                        HandleNotification(this.OnDeclineRideShareReceived, e);
                        break;
                    }
                case PushNotificationType.StartRideShare:
                    {
                        HandleNotification(this.OnStartRideShareReceived, e);
                        break;
                    }
                // The TaxipayChange handler ignores the payload and reloads the B2B payment modes.
                case PushNotificationType.TaxipayChange:
                    {
                        HandleNotification(this.OnTaxiPayChangeReceived, e);
                        break;
                    }
                // Test notifications on this path show a "Received" dialog, while the opened path
                // shows "Opened".
                case PushNotificationType.PushNotificationTester:
                    {
                        HandleNotification(this.OnTestPushNotificationReceived, e);
                        break;
                    }
                // The TextMessageFromServer handler expects "Title" and "Message" entries in the
                // payload.
                case PushNotificationType.TextMessageFromServer:
                    {
                        HandleNotification(this.OnTextMessageFromServerRecieved, e);
                        break;
                    }
                // Account suspension and registration deletion both show a dialog and then wipe
                // data and restart the app.
                case PushNotificationType.PassengerAccountSuspended:
                    {
                        HandleNotification(this.OnPassengerAccountSuspendedReceived, e);
                        break;
                    }
                case PushNotificationType.PassengerRegistrationDeleted:
                    {
                        HandleNotification(this.OnPassengerRegistrationDeletedReceived, e);
                        break;
                    }
                // Any type without a received case, such as RideAccepted or RideRatingRequired,
                // only logs a warning here.
                default:
                {
                    MobileLogger.Instance.LogWarning($"{nameof(PassengerPushNotificationManager)} at {nameof(OnNotificationReceived)}: Unknown notification type.");
                    break;
                }
                        #endregion Silent
            }
        }
        catch (Exception ex)
        {
            // This catch logs only. It shows no dialog, so the user sees nothing on this path.
            MobileLogger.Instance.LogException(ex, $"{nameof(PassengerPushNotificationManager)} at {nameof(OnNotificationReceived)}: PushNotification type conversion failed.");
        }
    }
    /// <summary>
    /// DisplayPushNotificationOpenErrorDialogForUser
    /// </summary>
    /// <param name="dialogContentTranslationKey">dialogContentTranslationKey</param>
    private void DisplayPushNotificationOpenErrorDialogForUser(string dialogContentTranslationKey)
    {
        // The title and confirm texts always come from fixed translation keys, and only the body
        // key comes from the caller. If showing the dialog throws, the exception is logged here,
        // so the callers' own log-and-return paths still finish normally.
        try
        {
            DialogHelper.DisplayAlertDialog(
                title: TranslationManager.InstanceInIOCContainer.GetTranslationByKeyForCurrentCulture("PassengerPushNotificationManagerGeneralErrorTitle"),
                content: TranslationManager.InstanceInIOCContainer.GetTranslationByKeyForCurrentCulture(dialogContentTranslationKey),
                closeButtonValue: TranslationManager.InstanceInIOCContainer.GetTranslationByKeyForCurrentCulture("PassengerPushNotificationManagerGeneralErrorConfirm"),
                keyboard: null
            );
        }
        catch (Exception ex)
        {
            MobileLogger.Instance.LogException(ex, $"{nameof(PassengerPushNotificationManager)} at {nameof(DisplayPushNotificationOpenErrorDialogForUser)}: Could not display dialog!");
        }
    }

    /// <summary>
    /// Fired on the received path for the test type. The dialog texts are fixed English strings,
    /// not translations.
    /// </summary>
    private void PassengerPushNotificationManager_OnTestPushNotificationReceived(PushNotificationPayloadInfo obj)
    {
        DialogHelper.DisplayAlertDialog("Test notification", "Received", "Ok", null);
    }

    /// <summary>
    /// Fired on the opened path for the test type, with the same fixed texts except "Opened".
    /// </summary>
    private void PassengerPushNotificationManager_OnTestPushNotificationOpened(PushNotificationPayloadInfo obj)
    {
        DialogHelper.DisplayAlertDialog("Test notification", "Opened", "Ok", null);
    }

    /// <summary>
    /// The shared handler for every received type that changes the badge counters. The payload is
    /// not read.
    /// </summary>
    private void PassengerPushNotificationManager_OnBadgeManagerRefreshNeeded(PushNotificationPayloadInfo e)
    {
        try
        {
            MobileLogger.Instance.LogInfo($"{nameof(PassengerPushNotificationManager)} at {nameof(PassengerPushNotificationManager_OnBadgeManagerRefreshNeeded)}: Olyan push notification érkezett, ami miatt frissíteni kell a jelvények számát a hamburger menüben");
            // When Resolve returns null, the `?.` skips the call and nothing is refreshed.
            // RefreshCountersAsync is started but not awaited, so this handler returns without
            // waiting for the counters.
            Resolver.Resolve<BadgeManager>()?.RefreshCountersAsync();
        }
        catch (Exception ex)
        {
            MobileLogger.Instance.LogException(ex, $"{nameof(PassengerPushNotificationManager)} at {nameof(PassengerPushNotificationManager_OnBadgeManagerRefreshNeeded)}: Could not refresh badge count from push notiication receive, exception occured");
        }
    }

    #region Pushnotificon event handling in application layer, by push notification type

    /// <summary>
    /// Opened driver arrived notification. It needs a driver id and ride id that parse as long, and
    /// it takes an optional plate number. It updates the ride state first and then adds the
    /// notification's chat message.
    /// </summary>
    private void OnDriverArrivedNotificationOpenedAction(PushNotificationPayloadInfo e)
    {
        try
        {
            MobileLogger.Instance.LogInfo($"{nameof(PassengerPushNotificationManager)} at {nameof(OnDriverArrivedNotificationOpenedAction)}: Push notification handling started for driver arrived push notification. EventAgs: {e?.ToDebugString()}");
            // FirstOrDefault on a missing key returns a default KeyValuePair whose Value is null.
            // A missing entry therefore yields a null string here instead of throwing.
            string? driverIdParameterString = e.Data.FirstOrDefault(z => z.Key == Constants.PushNotificationConfig.DriverIdDataKey).Value as string;
            string? rideIdParameterString = e.Data.FirstOrDefault(z => z.Key == Constants.PushNotificationConfig.RideIdDataKey).Value as string;
            string? plateNumberParameterString = e.Data.FirstOrDefault(z => z.Key == Constants.PushNotificationConfig.PlateNumberDataKey).Value as string;
            // This check only logs. Execution continues, and the TryParse calls below reject the
            // same null or blank values, which leads to the error dialog and a return.
            if (string.IsNullOrWhiteSpace(driverIdParameterString) || string.IsNullOrWhiteSpace(rideIdParameterString))
            {
                MobileLogger.Instance.LogWarning($"{nameof(PassengerPushNotificationManager)} at {nameof(OnDriverArrivedNotificationOpenedAction)}: Application received a {Constants.PushNotificationConfig.DriverArrivedMessageType} push notification, but the driverIdParameterString, or the rideIdParameterString was null or whiteSpace: DriverIdParamString: {driverIdParameterString}, rideIdParameterString: {rideIdParameterString}");
            }

            // For example, "12345" parses to 12345 and execution continues, while "" or "abc"
            // fails. A failure means a warning, the driver arrived error dialog, and no ride
            // update.
            if (!long.TryParse(driverIdParameterString, out long driverId))
            {
                MobileLogger.Instance.LogWarning($"{nameof(PassengerPushNotificationManager)} at {nameof(OnDriverArrivedNotificationOpenedAction)}: Application received a {Constants.PushNotificationConfig.DriverArrivedMessageType} push notification, but the driverIdStringParameter was unable to parse to long. String: {driverIdParameterString}");
                this.DisplayPushNotificationOpenErrorDialogForUser("PassengerPushNotificationManagerErrorDriverArrivedPushNotifOpen");
                return;
            }

            // get rideid as long
            if (!long.TryParse(rideIdParameterString, out long rideId))
            {
                // The ride id goes through the same parse rules. Both failures use the same dialog
                // text, so the user cannot tell which value was bad.
                MobileLogger.Instance.LogWarning($"{nameof(PassengerPushNotificationManager)} at {nameof(OnDriverArrivedNotificationOpenedAction)}: Application received a {Constants.PushNotificationConfig.DriverArrivedMessageType} push notification, but the rideIdParameterString was unable to parse to long. String: {rideIdParameterString}");
                this.DisplayPushNotificationOpenErrorDialogForUser("PassengerPushNotificationManagerErrorDriverArrivedPushNotifOpen");
                return;
            }

            // handle plate number
            string? plateNumber = plateNumberParameterString;
            // A blank or missing plate number doesn't stop handling. It is replaced by a
            // translated placeholder, so HandleDriverArrived still receives display text.
            if (string.IsNullOrWhiteSpace(plateNumberParameterString))
            {
                MobileLogger.Instance.LogWarning($"{nameof(PassengerPushNotificationManager)} at {nameof(OnDriverArrivedNotificationOpenedAction)}: Application received a {Constants.PushNotificationConfig.DriverArrivedMessageType} push notification, but the {nameof(plateNumberParameterString)} was string.IsNullOrWhiteSpace. String: {plateNumberParameterString}");
                plateNumber = TranslationManager.InstanceInIOCContainer.GetTranslationByKeyForCurrentCulture("PassengerPushNotificationManagerUndefinedPlateNumber");
            }

            // isPushNotification is true here, marking the call as coming from a notification
            // rather than another source.
            CustomerRideLogic.HandleDriverArrived(driverId: driverId, rideId: rideId, plateNumber: plateNumber, isPushNotification: true);

            // handle incoming message in chat
            try
            {
                // Building the chat message needs the TextMessageId, RideId and Message entries,
                // and the ids must be numeric text. A payload without them throws here, the inner
                // catch logs it, and the driver arrived update above still stands.
                CustomerRideLogic.RecieveTextMessage(CreateChatMessageFromPushNotificationData(e.Data));
            }
            catch(Exception ex) { MobileLogger.Instance.LogException(ex, $"{nameof(PassengerPushNotificationManager)} at {nameof(OnDriverArrivedNotificationOpenedAction)}: Failed to open additional text message"); }
        }
        catch (Exception ex)
        {
            // Unexpected failures go to the shared runtime error handler with the same translation
            // key that the parse failures use for their dialog.
            CommonRuntimeErrorHandler.HandleRuntimeException(ex,
                $"{nameof(PassengerPushNotificationManager)} at {nameof(OnDriverArrivedNotificationOpenedAction)}: Could not handle driver arrived pushnotification.",
                "PassengerPushNotificationManagerErrorDriverArrivedPushNotifOpen");
        }
    }

    /// <summary>
    /// Opened rating-required notification. It needs only a ride id and then opens the rating
    /// dialog for that ride.
    /// </summary>
    private void OnRideRatingRequiredNotificationOpenedAction(PushNotificationPayloadInfo e)
    {
        try
        {
            MobileLogger.Instance.LogInfo($"{nameof(PassengerPushNotificationManager)} at {nameof(OnRideRatingRequiredNotificationOpenedAction)}: Push notification handling started for rate required push notification. EventAgs: {e?.ToDebugString()}");
            // A missing ride id entry gives null, TryParse then fails, and the user gets the
            // rating error dialog instead of the rating screen.
            string? rideIdParameterString = e.Data.FirstOrDefault(z => z.Key == Constants.PushNotificationConfig.RideIdDataKey).Value as string;
            // get rideid as long
            if (!long.TryParse(rideIdParameterString, out long rideId))
            {
                MobileLogger.Instance.LogWarning($"{nameof(PassengerPushNotificationManager)} at {nameof(OnRideRatingRequiredNotificationOpenedAction)}: Application received a {Constants.PushNotificationConfig.RideRatingRequired} push notification, but the rideIdParameterString was unable to parse to long. String: {rideIdParameterString}");
                this.DisplayPushNotificationOpenErrorDialogForUser("PassengerPushNotificationManagerErrorRatePushNotifOpen");
                return;
            }
            // launch code to open rate menu
            CustomerRateLogic.DisplayRatingDialog(rideId);
        }
        catch (Exception ex)
        {
            CommonRuntimeErrorHandler.HandleRuntimeException(ex,
                $"{nameof(PassengerPushNotificationManager)} at {nameof(OnRideRatingRequiredNotificationOpenedAction)}: Could not handle rate required pushnotification.",
                "PassengerPushNotificationManagerErrorRatePushNotifOpen");
        }
    }

    private void PushNotificationManager_OnRideDeclinedNotificationOpened(PushNotificationPayloadInfo e)
    {
    }

    /// <summary>
    /// Opened text message. The whole chat message is built from the payload and handed to
    /// CustomerRideLogic.OpenTextMessage.
    /// </summary>
    private void OnTextMessageNotificationOpenedAction(PushNotificationPayloadInfo e)
    {
        try
        {
            MobileLogger.Instance.LogInfo($"{nameof(PassengerPushNotificationManager)} at {nameof(OnTextMessageNotificationOpenedAction)}: Push notification handling started for text message received push notification. EventAgs: {e?.ToDebugString()}");
            // A missing TextMessageId, RideId or Message entry, or a non-numeric id, throws inside
            // CreateChatMessageFromPushNotificationData. The catch below then reports it with the
            // text message translation key.
            CustomerRideLogic.OpenTextMessage(CreateChatMessageFromPushNotificationData(e.Data));
            MobileLogger.Instance.LogInfo($"{nameof(PassengerPushNotificationManager)} at {nameof(OnTextMessageNotificationOpenedAction)}: Push notification handling finished for text message received push notification. EventAgs: {e?.ToDebugString()}");
        }
        catch (Exception ex)
        {
            CommonRuntimeErrorHandler.HandleRuntimeException(ex,
                $"{nameof(PassengerPushNotificationManager)} at {nameof(OnTextMessageNotificationOpenedAction)}: Could not handle text message received pushnotification.",
                "PassengerPushNotificationManagerErrorTextMessageReceivePushNotifOpen");
        }
    }

    /// <summary>
    /// Opened payment refused notification. The payload is only logged, and HandlePaymentRefused
    /// takes no data from it.
    /// </summary>
    private void PushNotificationManager_OnPaymentRefusedNotificationOpened(PushNotificationPayloadInfo e)
    {
        try
        {
            MobileLogger.Instance.LogInfo($"{nameof(PassengerPushNotificationManager)} at {nameof(PushNotificationManager_OnPaymentRefusedNotificationOpened)}: Push notification handling started for payment refused push notification. EventAgs: {e?.ToDebugString()}");
            CustomerRideLogic.HandlePaymentRefused();
        }
        catch (Exception ex)
        {
            CommonRuntimeErrorHandler.HandleRuntimeException(ex,
                $"{nameof(PassengerPushNotificationManager)} at {nameof(PushNotificationManager_OnPaymentRefusedNotificationOpened)}: Could not handle payment refused pushnotification. ", 
                "PassengerPushNotificationManagerErrorPaymentRefusedNotifOpen");
        }
    }

    private void PushNotificationManager_OnPassengerCalledNotificationOpened(PushNotificationPayloadInfo e)
    {
    }

    /// <summary>
    /// Opened driver late notification. It needs a driver id, a ride id and a delay in minutes.
    /// After the ride update it adds the chat message, the same way as driver arrived.
    /// </summary>
    private void OnDriverIsLateNotificationOpenedAction(PushNotificationPayloadInfo e)
    {
        try
        {
            MobileLogger.Instance.LogInfo($"{nameof(PassengerPushNotificationManager)} at {nameof(OnDriverIsLateNotificationOpenedAction)}: Push notification handling started for driver is late push notification. EventAgs: {e?.ToDebugString()}");
            // Each value is read with FirstOrDefault, so missing entries become null instead of
            // exceptions.
            string? driverIdParameterString = e.Data.FirstOrDefault(z => z.Key == Constants.PushNotificationConfig.DriverIdDataKey).Value as string;
            string? rideIdParameterString = e.Data.FirstOrDefault(z => z.Key == Constants.PushNotificationConfig.RideIdDataKey).Value as string;
            string? delayInMinutesString = e.Data.FirstOrDefault(z => z.Key == Constants.PushNotificationConfig.DelayInMinutesDataKey).Value as string;
            // This check only logs. The three TryParse steps below each reject null or blank text
            // with the driver late error dialog.
            if (string.IsNullOrWhiteSpace(driverIdParameterString) || string.IsNullOrWhiteSpace(rideIdParameterString) || string.IsNullOrWhiteSpace(delayInMinutesString))
            {
                MobileLogger.Instance.LogWarning($"{nameof(PassengerPushNotificationManager)} at {nameof(OnDriverIsLateNotificationOpenedAction)}: Application received a {Constants.PushNotificationConfig.DriverIsLateMessageType} push notification, but the driverIdParameterString, or the rideIdParameterString, delayInMinutesString was null or whiteSpace: DriverIdParamString: {driverIdParameterString}, rideIdParameterString: {rideIdParameterString}, delayInMinutesString: {delayInMinutesString}");
            }

            // The driver id must parse as long even though HandleRideDelayReceived below takes
            // only the ride id and the delay.
            if (!long.TryParse(driverIdParameterString, out long driverId))
            {
                MobileLogger.Instance.LogWarning($"{nameof(PassengerPushNotificationManager)} at {nameof(OnDriverIsLateNotificationOpenedAction)}: Application received a {Constants.PushNotificationConfig.DriverIsLateMessageType} push notification, but the driverIdStringParameter was unable to parse to long. String: {driverIdParameterString}");
                this.DisplayPushNotificationOpenErrorDialogForUser("PassengerPushNotificationManagerErrorDriverLatePushNotifOpen");
                return;
            }

            // get rideid as long
            if (!long.TryParse(rideIdParameterString, out long rideId))
            {
                MobileLogger.Instance.LogWarning($"{nameof(PassengerPushNotificationManager)} at {nameof(OnDriverIsLateNotificationOpenedAction)}: Application received a {Constants.PushNotificationConfig.DriverIsLateMessageType} push notification, but the rideIdParameterString was unable to parse to long. String: {rideIdParameterString}");
                this.DisplayPushNotificationOpenErrorDialogForUser("PassengerPushNotificationManagerErrorDriverLatePushNotifOpen");
                return;
            }

            // get delay in minutes as int
            if (!int.TryParse(delayInMinutesString, out int delayInMinutes))
            {
                // The delay must fit an int. For example "7" gives 7 minutes, while "7.5" or ""
                // fails and shows the driver late error dialog.
                MobileLogger.Instance.LogWarning($"{nameof(PassengerPushNotificationManager)} at {nameof(OnDriverIsLateNotificationOpenedAction)}: Application received a {Constants.PushNotificationConfig.DriverIsLateMessageType} push notification, but the rideIdParameterString was unable to parse to int32. String: {delayInMinutesString}");
                this.DisplayPushNotificationOpenErrorDialogForUser("PassengerPushNotificationManagerErrorDriverLatePushNotifOpen");
                return;
            }

            // Runs only when all three values parsed. It is again flagged as coming from a push
            // notification.
            CustomerRideLogic.HandleRideDelayReceived(rideId: rideId, delayInMinutes: delayInMinutes, isPushNotification: true);

            // handle incoming message in chat
            try
            {
                // Same secondary chat step as driver arrived: a payload without the chat entries
                // is logged and does not undo the delay handling.
                CustomerRideLogic.RecieveTextMessage(CreateChatMessageFromPushNotificationData(e.Data));
            }
            catch(Exception ex) { MobileLogger.Instance.LogException(ex, $"{nameof(PassengerPushNotificationManager)} at {nameof(OnDriverIsLateNotificationOpened)}: Obtaining chat message failed."); }
        }
        catch (Exception ex)
        {
            // The outer catch covers unexpected failures, including a null Data dictionary, with
            // the driver late translation key.
            CommonRuntimeErrorHandler.HandleRuntimeException(ex,
                $"{nameof(PassengerPushNotificationManager)} at {nameof(OnDriverIsLateNotificationOpenedAction)}: Could not handle driver is late pushnotification. ",
                "PassengerPushNotificationManagerErrorDriverLatePushNotifOpen");
        }
    }

    /// <summary>
    /// Opened ride share start notification. It parses the fee sharing id and opens the incoming
    /// ride share detail modal for it on top of the current root view model.
    /// </summary>
    private void PushNotificationManager_OnStartRideShareNotificationOpened(PushNotificationPayloadInfo e)
    {
        try
        {
            MobileLogger.Instance.LogInfo($"{nameof(PassengerPushNotificationManager)} at {nameof(PushNotificationManager_OnStartRideShareNotificationOpened)}: Push notification handling started for ride share started push notification. EventAgs: {e?.ToDebugString()}");
            // Read with FirstOrDefault, so a missing entry gives null.
            string? rideFeeSharingIdParameterString = e.Data.FirstOrDefault(z => z.Key == Constants.PushNotificationConfig.RideFeeSharingIdDataKey).Value as string;
            // This check only logs. The TryParse below rejects the value, and this handler then
            // returns without showing an error dialog.
            if (string.IsNullOrWhiteSpace(rideFeeSharingIdParameterString))
            {
                MobileLogger.Instance.LogWarning($"{nameof(PassengerPushNotificationManager)} at {nameof(PushNotificationManager_OnStartRideShareNotificationOpened)}: Application received a {Constants.PushNotificationConfig.StartRideShareMessageType} push notification, but the rideFeeSharingIdString was null or whiteSpace: {rideFeeSharingIdParameterString}");
            }
            // get ridefeesharingid as long
            if (!long.TryParse(rideFeeSharingIdParameterString, out long rideFeeSharingId))
            {
                // Unlike the driver and rating handlers, a parse failure here only logs a warning
                // and returns. The user sees nothing.
                MobileLogger.Instance.LogWarning($"{nameof(PassengerPushNotificationManager)} at {nameof(PushNotificationManager_OnStartRideShareNotificationOpened)}: Application received a {Constants.PushNotificationConfig.StartRideShareMessageType} push notification, but the rideFeeSharingIdString was unable to parse to long. String: {rideFeeSharingIdParameterString}");
                return;
            }
            // Navigation needs a root view model. GetCurrentRootViewModel returns null when the
            // main page has no view model, including after it has caught its own exception.
            var currentViewModel = GetCurrentRootViewModel();
            // Without a root view model or its Navigation there is nothing to push the modal on,
            // so the notification is dropped with a warning.
            if (currentViewModel == null || currentViewModel.Navigation == null)
            {
                MobileLogger.Instance.LogWarning($"{nameof(PassengerPushNotificationManager)} at {nameof(PushNotificationManager_OnStartRideShareNotificationOpened)}: Application received a {Constants.PushNotificationConfig.StartRideShareMessageType} push notification, but current viewmodel is not found.");
                return;
            }
            // The initializer lambda captures the parsed rideFeeSharingId, so the new detail view
            // model is initialised with that id when the page is created.
            currentViewModel?.Navigation?.PushModalAsync<IncomingRideShareDetailViewModel>((vm, v) =>
            {
                vm.Initalize(rideFeeSharingId);
            }, animated: true);
        }
        catch (Exception ex)
        {
            // The shared runtime error handler reports failures with the start ride share
            // translation key.
            CommonRuntimeErrorHandler.HandleRuntimeException(ex,
                $"{nameof(PassengerPushNotificationManager)} at {nameof(OnTextMessageNotificationOpenedAction)}: Could not handle text message received pushnotification.",
                "PassengerPushNotificationManagerErrorStartRideSharePushNotifOpen");
        }
    }

    /// <summary>
    /// Opened ride accepted notification. It starts order tracking for the ride in the payload when
    /// CustomerRideLogic decides it is needed.
    /// </summary>
    private async void PassengerPushNotificationManager_OnRideAcceptedNotificationOpened(PushNotificationPayloadInfo e)
    {
        try
        {
            MobileLogger.Instance.LogInfo($"{nameof(PassengerPushNotificationManager)} at {nameof(PassengerPushNotificationManager_OnRideAcceptedNotificationOpened)}: Push notification handling started. EventAgs: {e?.ToDebugString()}");
            // The indexer throws when the RideId entry is missing, and long.Parse throws on
            // non-numeric text. Because the call is awaited inside the try, errors from the async
            // tracking start are caught as well. All of these are only logged; no dialog is shown.
            await CustomerRideLogic.StartOrderProcessTrackingIfNecessaryAsync(long.Parse(e.Data[Constants.PushNotificationConfig.RideIdDataKey].ToString()));
        }
        catch (Exception ex)
        {
            MobileLogger.Instance.LogException(ex, $"{nameof(PassengerPushNotificationManager)} at {nameof(PassengerPushNotificationManager_OnRideAcceptedNotificationOpened)}: Exception occured.");
        }
    }

    /// <summary>
    /// Handles both accept and decline ride share opened notifications, which both lead to the
    /// pending payments modal.
    /// </summary>
    private void PushNotificationManager_OnAcceptOrDeclineRideShareNotificationOpened(PushNotificationPayloadInfo e)
    {
        try
        {
            // The type is read again with Single because this handler serves two events. The value
            // is used only in log messages, not to choose a branch.
            var pushNotificationTypeString = e.Data.Single(z => z.Key == Constants.PushNotificationConfig.MessageTypeDataKey);
            var pushNotificationType = pushNotificationTypeString.Value as string;
            var pushNotificationTypeEnum = pushNotificationType.MapPushNotificationTypeStringToPushNotificationType();
            MobileLogger.Instance.LogInfo($"{nameof(PassengerPushNotificationManager)} at {nameof(PushNotificationManager_OnAcceptOrDeclineRideShareNotificationOpened)}: Push notification handling started for {pushNotificationTypeEnum} push notification. EventAgs: {e?.ToDebugString()}");
            // Same root view model lookup and null guard as the ride share start handler.
            var currentViewModel = GetCurrentRootViewModel();
            if (currentViewModel == null || currentViewModel.Navigation == null)
            {
                MobileLogger.Instance.LogWarning($"{nameof(PassengerPushNotificationManager)} at {nameof(PushNotificationManager_OnAcceptOrDeclineRideShareNotificationOpened)}: Application received a {pushNotificationTypeEnum} push notification, but current viewmodel is not found.");
                return;
            }
            // When the pending payments modal is already on top, the ride share data is refreshed
            // instead of pushing a second copy of that modal.
            if (currentViewModel.Navigation.IsAtModal<PendingPaymentsViewModel>())
            {
                CustomerRideLogic.RefreshRideShare();
            }
            else
            {
                // Otherwise a fresh pending payments modal is pushed and initialised with no
                // arguments.
                currentViewModel?.Navigation?.PushModalAsync<PendingPaymentsViewModel>((vm, v) =>
                {
                    vm.Initalize();
                }, animated: true);
            }
        }
        catch (Exception ex)
        {
            // The shared runtime error handler reports failures with the accept or decline ride
            // share translation key.
            CommonRuntimeErrorHandler.HandleRuntimeException(ex,
                $"{nameof(PassengerPushNotificationManager)} at {nameof(OnTextMessageNotificationOpenedAction)}: Could not handle text message received pushnotification.",
                "PassengerPushNotificationManagerErrorAcceptOrDeclineRideSharePushNotifOpen");
        }
    }

    #endregion Pushnotificon event handling in application layer, by push notification type

    #region Silent push notification types - received or opened in application

    /// <summary>
    /// Received text message. Only adds the incoming chat message; there is no navigation and no
    /// dialog.
    /// </summary>
    private void PassengerPushNotificationManager_OnTextMessageNotificationRecieved(PushNotificationPayloadInfo e)
    {
        try
        {
            MobileLogger.Instance.LogInfo($"{nameof(PassengerPushNotificationManager)} at {nameof(PassengerPushNotificationManager_OnTextMessageNotificationRecieved)}: Method entered.");
            // Missing or non-numeric chat entries throw while the message is built. The catch
            // below only logs them.
            CustomerRideLogic.RecieveTextMessage(CreateChatMessageFromPushNotificationData(e.Data));
        }
        catch (Exception ex)
        {
            MobileLogger.Instance.LogException(ex, $"{nameof(PassengerPushNotificationManager)} at {nameof(PassengerPushNotificationManager_OnTextMessageNotificationRecieved)}: Handling text message recieved failed.");
        }
        // Written outside the try, so "Method finished" is logged whether or not the handling
        // failed.
        MobileLogger.Instance.LogInfo($"{nameof(PassengerPushNotificationManager)} at {nameof(PassengerPushNotificationManager_OnTextMessageNotificationRecieved)}: Method finished.");
    }

    /// <summary>
    /// Received driver arrived. It first makes sure order tracking runs for the ride, then adds the
    /// chat message.
    /// </summary>
    private async void PassengerPushNotificationManager_OnDriverArrivedRecieved(PushNotificationPayloadInfo e)
    {
        try
        {
            MobileLogger.Instance.LogInfo($"{nameof(PassengerPushNotificationManager)} at {nameof(PassengerPushNotificationManager_OnDriverArrivedRecieved)}: Method entered.");
            // Both steps share one try. If the tracking start or the RideId parse throws, the chat
            // message on the next line is skipped.
            await CustomerRideLogic.StartOrderProcessTrackingIfNecessaryAsync(long.Parse(e.Data[Constants.PushNotificationConfig.RideIdDataKey].ToString()));
            CustomerRideLogic.RecieveTextMessage(CreateChatMessageFromPushNotificationData(e.Data));
        }
        catch (Exception ex)
        {
            MobileLogger.Instance.LogException(ex, $"{nameof(PassengerPushNotificationManager)} at {nameof(PassengerPushNotificationManager_OnDriverArrivedRecieved)}: Handling text message recieved failed.");
        }
        MobileLogger.Instance.LogInfo($"{nameof(PassengerPushNotificationManager)} at {nameof(PassengerPushNotificationManager_OnDriverArrivedRecieved)}: Method finished.");
    }

    /// <summary>
    /// Received driver late. On this path it only adds the chat message and does not apply the
    /// delay.
    /// </summary>
    private void PassengerPushNotificationManager_OnDriverIsLateNotificationRecieved(PushNotificationPayloadInfo e)
    {
        try
        {
            MobileLogger.Instance.LogInfo($"{nameof(PassengerPushNotificationManager)} at {nameof(PassengerPushNotificationManager_OnDriverIsLateNotificationRecieved)}: Method entered.");
            CustomerRideLogic.RecieveTextMessage(CreateChatMessageFromPushNotificationData(e.Data));
        }
        catch (Exception ex)
        {
            MobileLogger.Instance.LogException(ex, $"{nameof(PassengerPushNotificationManager)} at {nameof(PassengerPushNotificationManager_OnDriverIsLateNotificationRecieved)}: Handling driver is late recieved failed.");
        }
        MobileLogger.Instance.LogInfo($"{nameof(PassengerPushNotificationManager)} at {nameof(PassengerPushNotificationManager_OnDriverIsLateNotificationRecieved)}: Method finished.");
    }

    /// <summary>
    /// Received rate set change. It forwards the ride id, change id and message text to
    /// CustomerRideLogic.HandleRateSetChanged.
    /// </summary>
    private void PassengerPushNotificationManager_OnRateSetChangedRecieved(PushNotificationPayloadInfo e)
    {
        try
        {
            MobileLogger.Instance.LogInfo($"{nameof(PassengerPushNotificationManager)} at {nameof(PassengerPushNotificationManager_OnRateSetChangedRecieved)}: Method entered.");
            // The indexer throws when RideId is missing, and long.Parse throws on non-numeric
            // text. Either way HandleRateSetChanged is not called.
            long rideId = long.Parse(e.Data[Constants.PushNotificationConfig.RideIdDataKey].ToString());
            // The indexer still throws on a missing key. `as string` turns a value of another type
            // into null instead of throwing, and that null is passed on.
            string rateSetChangeId = e.Data[Constants.PushNotificationConfig.RateSetChangeIdDataKey] as string;
            string message = e.Data[Constants.PushNotificationConfig.MessageDataKey] as string;
            CustomerRideLogic.HandleRateSetChanged(rideId, rateSetChangeId, message);
        }
        catch (Exception ex)
        {
            MobileLogger.Instance.LogException(ex, $"{nameof(PassengerPushNotificationManager)} at {nameof(PassengerPushNotificationManager_OnRateSetChangedRecieved)}: Handling rate set change failed.");
        }
        MobileLogger.Instance.LogInfo($"{nameof(PassengerPushNotificationManager)} at {nameof(PassengerPushNotificationManager_OnRateSetChangedRecieved)}: Method finished.");
    }

    /// <summary>
    /// Received taxi pay change. The payload is not read; only the B2B payment modes are fetched
    /// again.
    /// </summary>
    private void PassengerPushNotificationManager_OnTaxiPayChangeReceived(PushNotificationPayloadInfo e)
    {
        try
        {
            MobileLogger.Instance.LogInfo($"{nameof(PassengerPushNotificationManager)} at {nameof(PassengerPushNotificationManager_OnTaxiPayChangeReceived)}: Method entered.");
            // The call's result is not awaited, so this handler finishes without waiting for the
            // server.
            PaymentLogic.GetB2BPaymentModesFromServerAsync();
        }
        catch (Exception ex)
        {
            MobileLogger.Instance.LogException(ex, $"{nameof(PassengerPushNotificationManager)} at {nameof(PassengerPushNotificationManager_OnTaxiPayChangeReceived)}: Handling B2B Payment options change failed, exception occured.");
        }
        MobileLogger.Instance.LogInfo($"{nameof(PassengerPushNotificationManager)} at {nameof(PassengerPushNotificationManager_OnTaxiPayChangeReceived)}: Method finished.");
    }

    /// <summary>
    /// Received account suspension. The translated suspension dialog is requested before all local
    /// data is wiped and the app restarted.
    /// </summary>
    private void PassengerPushNotificationManager_OnPassengerAccountSuspendedReceived(PushNotificationPayloadInfo e)
    {
        try
        {
            MobileLogger.Instance.LogInfo($"{nameof(PassengerPushNotificationManager)} at {nameof(PassengerPushNotificationManager_OnPassengerAccountSuspendedReceived)}: Method entered.");
            // All three texts come from translation keys for the suspended state.
            DialogHelper.DisplayAlertDialog(
                    title: TranslationManager.InstanceInIOCContainer.GetTranslationByKeyForCurrentCulture("GeneralAccountSuspendedTitle"),
                    content: TranslationManager.InstanceInIOCContainer.GetTranslationByKeyForCurrentCulture("GeneralAccountSuspendedContent"),
                    closeButtonValue: TranslationManager.InstanceInIOCContainer.GetTranslationByKeyForCurrentCulture("GeneralAccountSuspendedConfirm"),
                    keyboard: null
                );
            // Runs only when showing the dialog did not throw, because both calls share this try.
            ApplicationLogic.WipeDataAndRestartApp();
        }
        catch (Exception ex)
        {
            MobileLogger.Instance.LogException(ex, $"{nameof(PassengerPushNotificationManager)} at {nameof(PassengerPushNotificationManager_OnPassengerAccountSuspendedReceived)}: Could not handle passengers account suspend, exception occured.");
        }
    }

    /// <summary>
    /// Received registration deletion. It has the same flow as suspension, using the translation
    /// keys for the deleted account.
    /// </summary>
    private void PassengerPushNotificationManager_OnPassengerRegistrationDeletedReceived(PushNotificationPayloadInfo e)
    {
        try
        {
            MobileLogger.Instance.LogInfo($"{nameof(PassengerPushNotificationManager)} at {nameof(PassengerPushNotificationManager_OnPassengerRegistrationDeletedReceived)}: Method entered.");
            DialogHelper.DisplayAlertDialog(
                    title: TranslationManager.InstanceInIOCContainer.GetTranslationByKeyForCurrentCulture("GeneralAccountDeletedTitle"), 
                    content: TranslationManager.InstanceInIOCContainer.GetTranslationByKeyForCurrentCulture("GeneralAccountDeletedContent"), 
                    closeButtonValue: TranslationManager.InstanceInIOCContainer.GetTranslationByKeyForCurrentCulture("GeneralAccountDeletedConfirm"),
                    keyboard: null
                );
            // As with suspension, a dialog failure skips the wipe, because both calls sit in this
            // try.
            ApplicationLogic.WipeDataAndRestartApp();
        }
        catch(Exception ex)
        {
            MobileLogger.Instance.LogException(ex, $"{nameof(PassengerPushNotificationManager)} at {nameof(PassengerPushNotificationManager_OnPassengerRegistrationDeletedReceived)}: Could not handle passengers account deleted, exception occured.");
        }
    }

    /// <summary>
    /// Received server message. The payload's own Title and Message texts are shown in a dialog
    /// with a translated OK button.
    /// </summary>
    private void PassengerPushNotificationManager_OnTextMessageFromServerRecieved(PushNotificationPayloadInfo e)
    {
        try
        {
            MobileLogger.Instance.LogInfo($"{nameof(PassengerPushNotificationManager)} at {nameof(PassengerPushNotificationManager_OnTextMessageFromServerRecieved)}: Method entered.");
            // A missing "Title" or "Message" entry throws on the indexer, and a value that isn't a
            // string throws on the direct cast. Both are only logged.
            DialogHelper.DisplayAlertDialog((string)e.Data["Title"], (string)e.Data["Message"],
                TranslationManager.InstanceInIOCContainer.GetTranslationByKeyForCurrentCulture("OK"), null);
        }
        catch(Exception ex)
        {
            MobileLogger.Instance.LogException(ex, $"{nameof(PassengerPushNotificationManager)} at {nameof(PassengerPushNotificationManager_OnTextMessageFromServerRecieved)}: Could not handle central message.");
        }
    }
    #endregion Silent push notification types - received or opened in application

    #region Helper methods
    // this method is used to get the current root viewmodel
    private ViewModel? GetCurrentRootViewModel()
    {
        // Finds the view model to navigate from. That is the main page's binding context when it
        // is a ViewModel, or else the Detail page's binding context when the main page is a
        // FlyoutPage. In every other case the result is null.
        try
        {
            // Stays null unless one of the two page shapes below matches.
            ViewModel? rootViewModel = null;
            // get current root page
            if (Application.Current.MainPage.BindingContext is ViewModel) rootViewModel = Application.Current.MainPage.BindingContext as ViewModel;
            else if (Application.Current.MainPage is FlyoutPage && ((FlyoutPage)Application.Current.MainPage).Detail.BindingContext is ViewModel)  rootViewModel = ((FlyoutPage)Application.Current.MainPage).Detail.BindingContext as ViewModel;
            // A FlyoutPage whose own binding context is a ViewModel matches the first branch. Its
            // Detail page is then not inspected.
            return rootViewModel;
        }
        catch(Exception ex)
        {
            // A null Application.Current or MainPage throws here. The error is reported with a
            // translated key, and callers get null.
            CommonRuntimeErrorHandler.HandleRuntimeException(ex,
                $"{nameof(PassengerPushNotificationManager)} at {nameof(GetCurrentRootViewModel)}: Could not get current viewmodel.",
                "PassengerPushNotificationManagerCouldNotGetCurrentViewModel");
            // Callers check for null and return after logging, so navigation simply doesn't
            // happen.
            return null;
        }
    }

    /// <summary>
    /// Builds an incoming chat message from the fixed keys "TextMessageId", "RideId" and "Message".
    /// For example, "42", "1001" and "Hello" give MessageId 42, RideId 1001 and Text "Hello". A
    /// missing key, a non-string value or non-numeric id text throws instead of returning null.
    /// </summary>
    private ChatMessage? CreateChatMessageFromPushNotificationData(IDictionary<string, object> data)
    {
        // TimeStamp is the device's local time when the notification is handled, not a time read
        // from the payload.
        return new ChatMessage()
        {
            MessageId = long.Parse((string) data["TextMessageId"]),
            RideId = long.Parse((string) data["RideId"]),
            Text = (string) data["Message"],
            Direction = Common.Chat.ChatMessageDirection.Incoming,
            TimeStamp = DateTime.Now
        };
    }
    #endregion Helper methods
}
