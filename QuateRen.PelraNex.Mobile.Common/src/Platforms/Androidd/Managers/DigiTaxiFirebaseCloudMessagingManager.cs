/*
 * Sets up Android notification channels, turns Firebase Cloud Messaging messages into dictionary
 * payloads, shows them as system notifications, and forwards received, opened and token events to
 * a proxy resolved through DependencyService. Initalize must run first. It registers and stores
 * the proxy, and if Google Play services are available it creates the default channel plus custom
 * channels keyed by push type name. A payload goes from ProcessPayloadFromRemoteMessage into the
 * render or full-screen methods, which store it as JSON in an intent extra. ProcessIntent reads
 * that extra back when the activity opens and raises the opened event. The only mutable shared
 * state is the lazily created singleton and the static proxy reference.
 */
using Android.App;
using Android.Content;
using Android.Gms.Common;
using Android.Media;
using Android.OS;
using Android.Util;
using AndroidX.Core.App;
using QuateRen.PelraNex.Mobile.Common.Entities;
using QuateRen.PelraNex.Mobile.Common.Entities.PushNotification;
using QuateRen.PelraNex.Mobile.Common.Extensions;
using QuateRen.PelraNex.Mobile.Common.Interfaces;
using QuateRen.PelraNex.Mobile.Common.IOC;
using QuateRen.PelraNex.Mobile.Common.Logging;
using QuateRen.PelraNex.Mobile.Common.Managers;
using QuateRen.PelraNex.Mobile.Common.Platforms.Androidd.Entities;
using QuateRen.PelraNex.Mobile.Common.Platforms.Androidd.Extensions;
using QuateRen.PelraNex.Mobile.Common.Platforms.Androidd.Services;
using Firebase.Messaging;
using Microsoft.Maui.ApplicationModel;
using Microsoft.Maui.Controls;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using System.Drawing;
using AndroidApp = Android.App.Application;
using AndroidString = Android.Resource.String;

namespace QuateRen.PelraNex.Mobile.Common.Platforms.Androidd.Managers;

public class DigiTaxiFirebaseCloudMessagingManager
{
    #region static

    /// <summary>
    /// Added with the value true when a message has no notification part, which marks the payload
    /// as data only.
    /// </summary>
    public const string IsDataOnlyNotificationKey = "IsDataOnlyNotification";
    /// <summary>
    /// Intent extra name under which the payload is stored as compact JSON and from which
    /// GetNotificationPayloadFromIntent reads it back.
    /// </summary>
    private const string PushNotificationPayloadExtraKey = "PushNotificationPayload";
    /// <summary>
    /// Intent action set on the full-screen and pre-26 launch intents; ProcessIntent matches it
    /// before running the lock screen handling.
    /// </summary>
    private const string UrgentNotificationActionKey = "UrgentNotification";
    private const string Tag = nameof(DigiTaxiFirebaseCloudMessagingManager);
    /// <summary>
    /// Created first on API 26 and later, and used whenever a push type has no channel of its own
    /// or no channel id is given.
    /// </summary>
    private const string DefaultNotificationChannelId = "default_notification_channel";
    private const string UrgentChannelId = "high_priority_notif_channel";

    /// <summary>
    /// Set in Initalize. Until then the Broadcast methods and ProcessIntent fire no events, because
    /// they call it through null-conditional access.
    /// </summary>
    private static DigiTaxiFirebaseCloudMessagingProxy? _digiTaxiFirebaseCloudMessagingProxy;
    private static DigiTaxiFirebaseCloudMessagingManager? _instance;

    #endregion static

    /// <summary>
    /// Created on first access and reused afterwards.
    /// </summary>
    public static DigiTaxiFirebaseCloudMessagingManager Instance => _instance ??= new DigiTaxiFirebaseCloudMessagingManager();

    /// <summary>
    /// The proxy is registered and resolved before the Play services check, so events can be
    /// forwarded even when no channels are created. The resolved object is cast to the concrete
    /// proxy type.
    /// </summary>
    public void Initalize(Activity currentActivity,
        IReadOnlyDictionary<CommonMobileEnumValues.PushNotificationType, NotificationChannelDescriptor?>? customNotificationChannels)
    {
        DependencyService.Register<IDigiTaxiFirebaseCloudMessagingProxy, DigiTaxiFirebaseCloudMessagingProxy>();
        _digiTaxiFirebaseCloudMessagingProxy =
            (DigiTaxiFirebaseCloudMessagingProxy?)DependencyService.Resolve<IDigiTaxiFirebaseCloudMessagingProxy>();

        // Returning here skips all channel creation, including the default channel.
        if (!IsPlayServicesAvailable(currentActivity))
        {
            return;
        }

        CreateNotificationChannels(customNotificationChannels);
    }

    private bool IsPlayServicesAvailable(Activity activity)
    {
        Log.Debug(Tag, "Checking playstore services availability");

        // Availability is checked against the application context, while any error dialog is
        // attached to the given activity.
        int resultCode = GoogleApiAvailability.Instance.IsGooglePlayServicesAvailable(Platform.AppContext);

        if (resultCode != ConnectionResult.Success)
        {
            // User-resolvable errors show the Google error dialog, and other errors are only
            // logged; both paths report Play services as unavailable.
            if (GoogleApiAvailability.Instance.IsUserResolvableError(resultCode))
            {
                GoogleApiAvailability.Instance.GetErrorDialog(activity, resultCode, 100)?.Show();
            }
            else
            {
                Log.Debug(Tag, "Device is not supported by Play services");
            }

            return false;
        }

        Log.Debug(Tag, "Device is supporting Play services");

        return true;
    }

    #region notification

    /// <summary>
    /// Custom channels use the enum name of the push type as channel id.
    /// GetNotificationChannelForPushType looks up that same id from the payload's MessageType
    /// value.
    /// </summary>
    private void CreateNotificationChannels(IReadOnlyDictionary<CommonMobileEnumValues.PushNotificationType, NotificationChannelDescriptor?>? channels)
    {
        var osVersion = (int)Build.VERSION.SdkInt;

        // Notification channels exist only from API level 26, so older devices skip this step and
        // their notifications are built without a channel lookup.
        if (osVersion < 26)
        {
            Log.Debug(Tag, "No need to create notification channel, device sdk is < 26");
            return;
        }

        Log.Debug(Tag, "Creating notification channels");

        // The default channel is created even when no custom channels are given, so the fallback
        // lookup by DefaultNotificationChannelId can find it.
        CreateNotificationChannelWithParameters(DefaultNotificationChannelId, CreateDefaultNotificationChannelDescriptor());

        if (channels == null)
        {
            return;
        }

        // The Where clause drops entries with null descriptors; the inner check repeats that test
        // for the nullable type.
        foreach (var (type, descriptor) in channels.Where(kvp => kvp.Value != null))
        {
            if (descriptor != null)
            {
                CreateNotificationChannelWithParameters(type.ToString(), descriptor);
            }
        }
    }

    /// <summary>
    /// Name and description are translated for the device language. Flash and vibration are on, and
    /// the null SoundUri makes the channel use the default notification sound.
    /// </summary>
    private NotificationChannelDescriptor CreateDefaultNotificationChannelDescriptor()
    {
        var translationManager = TranslationManager.InstanceInIOCContainer;
        var deviceLocalization = Resolver.Resolve<IDeviceLocalization>();

        var culture = deviceLocalization.GetLanguage();

        var nameTranslationClaimCustomerService = "DefaultNotificationChannelName";
        var descriptionTranslationClaimCustomerService = "DefaultNotificationChannelDescription";

        var notificationChannelName = translationManager.GetTranslationByKeyForCulture(nameTranslationClaimCustomerService, culture);
        var notificationChannelDescription = translationManager.GetTranslationByKeyForCulture(descriptionTranslationClaimCustomerService, culture);

        return new NotificationChannelDescriptor
               {
                   Name        = notificationChannelName,
                   Description = notificationChannelDescription,
                   NeedFlash   = true,
                   NeedVibrate = true,
                   SoundUri    = null
               };
    }

    /// <summary>
    /// Every channel gets High importance whatever the descriptor says. Android does not let an app
    /// change a channel's importance or sound after the channel has been created.
    /// </summary>
    private void CreateNotificationChannelWithParameters(string channelId, NotificationChannelDescriptor descriptor)
    {
        var channel = new NotificationChannel(channelId, descriptor.Name, NotificationImportance.High)
                      {
                          Description = descriptor.Description
                      };

        channel.EnableLights(descriptor.NeedFlash);
        channel.EnableVibration(descriptor.NeedVibrate);

        // A null SoundUri falls back to the system default notification sound, and the default
        // descriptor always takes this path.
        var sound = descriptor.SoundUri != null ? descriptor.SoundUri : RingtoneManager.GetDefaultUri(RingtoneType.Notification);

        // The attributes mark the sound as notification sonification and map it to the
        // notification stream for older audio APIs.
        var audioAttributes = new AudioAttributes.Builder()
                                                 .SetUsage(AudioUsageKind.Notification)
                                                 .SetContentType(AudioContentType.Sonification)
                                                 .SetLegacyStreamType(Android.Media.Stream.Notification)
                                                 .Build();

        channel.SetSound(sound, audioAttributes);

        var notificationManager =
            (NotificationManager?)AndroidApp.Context.GetSystemService(Context.NotificationService);

        // If the notification service cannot be obtained, the channel is not created and no error
        // is raised.
        notificationManager?.CreateNotificationChannel(channel);
    }

    public NotificationChannel? GetNotificationChannelForPushType(Context context, string? type)
    {
        return GetNotificationChannelForPushType(context, type, null);
    }

    /// <summary>
    /// The lookup first tries the channel whose id equals type, then the default channel; a null or
    /// blank type goes straight to the default. Example: type "X" with no channel "X" returns the
    /// default channel. Null comes back only when the default channel is missing as well.
    /// </summary>
    public NotificationChannel? GetNotificationChannelForPushType(Context context, string? type, NotificationManager? notificationManager)
    {
        notificationManager ??= GetNotificationManager(context);

        type = string.IsNullOrWhiteSpace(type) ? DefaultNotificationChannelId : type;

        return notificationManager.GetNotificationChannel(type) ?? notificationManager.GetNotificationChannel(DefaultNotificationChannelId);
    }

    #endregion notification

    #region payload

    /// <summary>
    /// Notification title and body go in under lowercase title and body keys. A message without a
    /// notification part gets IsDataOnlyNotificationKey = true instead. Data entries are then
    /// added, but a key that is already present keeps its notification value. Example: notification
    /// title "A" with data {title: "B", id: "7"} yields {title: "A", id: "7"}. Null is returned
    /// only when nothing was collected.
    /// </summary>
    public Dictionary<string, object?>? ProcessPayloadFromRemoteMessage(RemoteMessage message)
    {
        var result = new Dictionary<string, object?>();

        var notification = message.GetNotification();

        if (notification != null)
        {
            if (!string.IsNullOrEmpty(notification.Body))
            {
                result.Add("body", notification.Body);
            }

            if (!string.IsNullOrEmpty(notification.Title))
            {
                result.Add("title", notification.Title);
            }
        }
        else
        {
            result.Add(IsDataOnlyNotificationKey, true);
        }

        foreach (var dataItem in message.Data)
        {
            if (!result.ContainsKey(dataItem.Key))
            {
                result.Add(dataItem.Key, dataItem.Value);
            }
        }

        return result.Count > 0 ? result : null;
    }

    /// <summary>
    /// A null payload is passed to ToDebugString. Otherwise each value is converted with ToString
    /// into a JSON object and the indented JSON text is returned.
    /// </summary>
    public string GetPayloadDebugString(IDictionary<string, object>? payload)
    {
        if (payload == null)
        {
            return payload.ToDebugString();
        }

        var json = new JObject();
        foreach (var (key, value) in payload)
        {
            json.Add(key, value?.ToString());
        }

        return json.ToString();
    }

    #endregion payload

    #region start activity

    /// <summary>
    /// On API 26 and later, a maximum-priority notification in the call category is posted with a
    /// full-screen intent, instead of the activity being started directly. Below 26 the activity is
    /// started at once and no payload is attached.
    /// </summary>
    public void StartActivityOrDisplayPendingNotificationFromDataOnlyPush(Context context, Type activityToStart,
        string? fallbackContentTitle, TimeSpan? timeout, string? notificationChannelId, Dictionary<string, object?>? payload, int? notificationId = null)
    {
        // Used only for the label of the open button.
        var translationManager = TranslationManager.InstanceInIOCContainer;
        var deviceLocalization = Resolver.Resolve<IDeviceLocalization>();

        var culture = deviceLocalization.GetLanguage();

        if ((int)Build.VERSION.SdkInt >= 26)
        {
            var fullScreenIntent = new Intent(context, activityToStart);
            // SingleTop reuses an instance already at the top of the task. NewTask is required
            // when starting an activity from a non-activity context such as a service.
            fullScreenIntent.SetFlags(ActivityFlags.SingleTop | ActivityFlags.NewTask);
            fullScreenIntent.SetAction(UrgentNotificationActionKey);
            AddNotificationPayloadToIntent(payload, fullScreenIntent);

            // The fixed request code makes every call share one pending intent, and UpdateCurrent
            // refreshes its extras with the latest payload.
            var fullScreenPendingIntent =
                PendingIntent.GetActivity(context, 1200, fullScreenIntent, PendingIntentFlags.UpdateCurrent | PendingIntentFlags.Immutable);

            // A non-blank payload Title replaces fallbackContentTitle and becomes the content
            // title. A non-blank Message replaces the app label and becomes the content text.
            var notificationBody = fallbackContentTitle;

            if (payload != null && payload.TryGetValue("Title", out var titleOverride))
            {
                if (!string.IsNullOrWhiteSpace(titleOverride?.ToString()))
                {
                    notificationBody = titleOverride.ToString();
                }
            }

            var notificationTitle = context.ApplicationInfo?.LoadLabel(context.PackageManager);

            if (payload != null && payload.TryGetValue("Message", out var contentOverride))
            {
                if (!string.IsNullOrWhiteSpace(contentOverride?.ToString()))
                {
                    notificationTitle = contentOverride.ToString();
                }
            }

            // The channel id falls back to the default channel. On these API levels the channel's
            // importance, not SetPriority, decides how the notification is shown.
            var builder = new NotificationCompat.Builder(context, notificationChannelId ?? DefaultNotificationChannelId)
                          .SetContentText(notificationTitle)
                          .SetContentTitle(notificationBody)
                          .SetSmallIcon(context.ApplicationInfo.Icon)
                          .SetPriority(NotificationCompat.PriorityMax)
                          .SetCategory(Notification.CategoryCall)
                          .SetAutoCancel(true)
                          .SetFullScreenIntent(fullScreenPendingIntent, true)
                          .AddAction(Resource.Drawable.abc_seekbar_tick_mark_material, translationManager.GetTranslationByKeyForCulture("NotificationButtonOpen", culture),
                              fullScreenPendingIntent);

            if (timeout != null)
            {
                // The timeout is converted to milliseconds, so 30 seconds gives 30000. After that
                // time the system removes the notification.
                builder.SetTimeoutAfter((long)timeout.Value.TotalMilliseconds);
            }

            var notificationManager = (NotificationManager?)context.GetSystemService(Context.NotificationService);
            var random = new Random();

            // Without an explicit id, a random id from 0 to 9998 is used, so separate calls
            // normally add separate notifications. A repeated id replaces the earlier
            // notification.
            notificationManager?.Notify(notificationId ?? random.Next(0, 9999), builder.Build());
        }
        else
        {
            // No payload extra is added here, so ProcessIntent gets a null payload when it handles
            // this intent.
            var intent = new Intent(context, activityToStart);
            intent.SetAction(UrgentNotificationActionKey);
            intent.AddFlags(ActivityFlags.FromBackground);
            intent.SetFlags(ActivityFlags.NewTask);

            context.StartActivity(intent);
        }
    }

    #endregion start activity

    #region handle push message

    /// <summary>
    /// Only payloads that carry title, body, Title or Message are shown. Anything else is logged
    /// and dropped.
    /// </summary>
    public void TryRenderDataOnlyPushAsNotification(Context fcmServiceContext, Type mainActvitiyType, Dictionary<string, object?>? payload)
    {
        if (payload == null)
        {
            Log.Info(Tag, "Data only push could not be rendered as normal push notification");
            return;
        }

        if (payload.ContainsKey("title")
            || payload.ContainsKey("body")
            || payload.ContainsKey("Title")
            || payload.ContainsKey("Message"))
        {
            Log.Info(Tag, "Data only push will be rendered as normal push notification");
            RenderPushNotificationToNotificationBar(fcmServiceContext, mainActvitiyType, payload);
        }
        else
        {
            Log.Info(Tag, "Data only push could not be rendered as normal push notification");
        }
    }

    /// <summary>
    /// Lowercase title and body take precedence over Title and Message. A missing title keeps the
    /// app label, and a value that is not a string becomes null through the as-cast. Example:
    /// {Title: "T", body: "B"} gives title "T" and body "B".
    /// </summary>
    public void RenderPushNotificationToNotificationBar(Context fcmServiceContext, Type mainActvitiyType, IDictionary<string, object?>? payload)
    {
        Log.Info(Tag, "Rendering push notification with payload: " + payload?.ToDebugString());

        if (payload == null)
        {
            Log.Info(Tag, "Payload was null");
            return;
        }

        // With the default id 0, notifications that lack action_notification_id replace each
        // other.
        int notificationId = 0;

        var title = fcmServiceContext.ApplicationInfo?.LoadLabel(fcmServiceContext.PackageManager);
        var body = (string?)null;
        int imgResourceId = fcmServiceContext.ApplicationInfo?.Icon ?? 0;

        if (payload.ContainsKey("title"))
        {
            title = payload["title"] as string;
        }
        else if (payload.ContainsKey("Title"))
        {
            title = payload["Title"] as string;
        }

        if (payload.ContainsKey("body"))
        {
            body = payload["body"] as string;
        }
        else if (payload.ContainsKey("Message"))
        {
            body = payload["Message"] as string;
        }

        // If conversion fails, the error is logged, the id stays 0, and the notification is still
        // shown.
        if (payload.ContainsKey("action_notification_id"))
        {
            try
            {
                notificationId = Convert.ToInt32(payload["action_notification_id"]);
            }
            catch (Exception ex)
            {
                Log.Error(Tag, $"Failed to convert {payload["action_notification_id"]} to an integer. Exception occured {ex}");
            }
        }

        var notifIntent = new Intent(fcmServiceContext, mainActvitiyType);

        AddNotificationPayloadToIntent(payload, notifIntent);

        // A random request code gives each notification its own pending intent, so a later
        // notification does not overwrite the payload extras of an earlier one.
        int requestCode = new Java.Util.Random().NextInt();
        var contentIntent = PendingIntent.GetActivity(fcmServiceContext, requestCode, notifIntent,
            PendingIntentFlags.UpdateCurrent | PendingIntentFlags.Immutable);

        // MessageType selects the channel, matching the push type names used as channel ids in
        // CreateNotificationChannels.
        payload.TryGetValue("MessageType", out var messageType);

        var notificationManager = GetNotificationManager(fcmServiceContext);
        var notificationChannel = (int)Build.VERSION.SdkInt >= 26
            ? GetNotificationChannelForPushType(fcmServiceContext, messageType?.ToString(), notificationManager)
            : null;

        // The channel's sound is used when it has one. Without a channel, on API below 26 or when
        // no channel is found, the default notification ringtone is used. On API 26 and later the
        // channel's sound and vibration settings take precedence over SetSound and SetVibrate.
        var sound = notificationChannel?.Sound ?? RingtoneManager.GetActualDefaultRingtoneUri(fcmServiceContext, RingtoneType.Notification);

        var builder = new NotificationCompat.Builder(fcmServiceContext, notificationChannel?.Id ?? DefaultNotificationChannelId)
                      .SetSmallIcon(imgResourceId)
                      .SetContentTitle(title)
                      .SetContentText(body)
                      .SetAutoCancel(true)
                      .SetSound(sound)
                      .SetWhen(Java.Lang.JavaSystem.CurrentTimeMillis())
                      .SetVibrate(new long[] { 1000 })
                      .SetContentIntent(contentIntent);

        notificationManager.Notify(notificationId, builder.Build());
    }

    /// <summary>
    /// Handles the intent that opened an activity. An urgent intent turns the screen on and tries
    /// to lift the lock screen, and the window flags are removed again after 30 seconds. Every
    /// non-null intent, urgent or not, then fires the opened event with the payload read back from
    /// the extras, which may be null.
    /// </summary>
    public void ProcessIntent(Intent? incomingIntent)
    {
        MobileLogger.Instance.LogInfo($"{nameof(DigiTaxiFirebaseCloudMessagingManager)} at ProcessIntent: Method entered.");
        if (incomingIntent == null)
        {
            return;
        }

        if (incomingIntent.Action == UrgentNotificationActionKey)
        {
            MobileLogger.Instance.LogInfo($"{nameof(DigiTaxiFirebaseCloudMessagingManager)} at ProcessIntent: Urgent notification");
            var keyguardManager = (KeyguardManager?)Android.App.Application.Context.GetSystemService(Context.KeyguardService);

            if (keyguardManager.IsKeyguardLocked)
            {
                MobileLogger.Instance.LogInfo($"{nameof(DigiTaxiFirebaseCloudMessagingManager)} at ProcessIntent: Trying dismissing keyguard.");
                WindowManager.AddDismissKeyguardAndShowWhenLockedAndTurnScreenOnFlags();

                if ((int)Build.VERSION.SdkInt >= 26)
                {
                    // RequestDismissKeyguard exists only from API 26; below that, only the window
                    // flags are set.
                    keyguardManager.RequestDismissKeyguard(Platform.CurrentActivity, null);
                }

                // The callback returns false, so the timer fires only once.
                Device.StartTimer(TimeSpan.FromSeconds(30), () =>
                {
                    WindowManager.RemoveDismissKeyguardAndShowWhenLockedAndTurnScreenOnFlags();
                    return false;
                });
            }
        }

        MobileLogger.Instance.LogInfo($"{nameof(DigiTaxiFirebaseCloudMessagingManager)} at ProcessIntent: Triggering Opened event");

        var payload = GetNotificationPayloadFromIntent(incomingIntent);

        _digiTaxiFirebaseCloudMessagingProxy?.FireNotficationOpenedEvent(new PushNotificationPayloadInfo(payload));
    }

    /// <summary>
    /// Null or empty payloads raise no event.
    /// </summary>
    public void BroadcastNotificationReceived(Dictionary<string, object?>? payload)
    {
        if (payload == null || payload.Count < 1)
        {
            return;
        }

        _digiTaxiFirebaseCloudMessagingProxy?.FireNotificationReceivedEvent(new PushNotificationPayloadInfo(payload));
    }

    /// <summary>
    /// Blank tokens raise no event.
    /// </summary>
    public void BroadcastTokenRefresh(string newToken)
    {
        if (string.IsNullOrWhiteSpace(newToken))
        {
            return;
        }

        _digiTaxiFirebaseCloudMessagingProxy?.FireTokenRefreshedEvent(newToken);
    }

    #endregion handle push message

    #region helpers

    /// <summary>
    /// Values are flattened to strings, so numbers and booleans come back from
    /// GetNotificationPayloadFromIntent as strings; for example, true comes back as "True". An
    /// empty payload adds no extra.
    /// </summary>
    private void AddNotificationPayloadToIntent(IDictionary<string, object?>? payload, Intent intent)
    {
        if (payload == null || !payload.Any())
        {
            return;
        }

        var obj = new JObject();

        foreach (var kvPair in payload)
        {
            obj.Add(kvPair.Key, kvPair.Value?.ToString());
        }

        intent.PutExtra(PushNotificationPayloadExtraKey, obj.ToString(Formatting.None));
    }

    /// <summary>
    /// Each JSON value is turned back into a plain object with ToObject. Null is returned when the
    /// intent has no extras, has no payload extra, or the extra holds blank text.
    /// </summary>
    private Dictionary<string, object?>? GetNotificationPayloadFromIntent(Intent? intent)
    {
        if (intent?.Extras == null || intent.Extras.IsEmpty)
        {
            return null;
        }

        var payloadAsString = intent.Extras.GetString(PushNotificationPayloadExtraKey);

        var payloadAsJObject =
            string.IsNullOrWhiteSpace(payloadAsString) ? null : JsonConvert.DeserializeObject<JObject>(payloadAsString);

        if (payloadAsJObject == null)
        {
            return null;
        }

        var result = new Dictionary<string, object?>();

        foreach (var kvPair in payloadAsJObject)
        {
            result[kvPair.Key] = kvPair.Value?.ToObject<object>();
        }

        return result;
    }

    private NotificationManager GetNotificationManager(Context context)
    {
        return (NotificationManager)context.GetSystemService(Context.NotificationService);
    }

    #endregion helpers
}
