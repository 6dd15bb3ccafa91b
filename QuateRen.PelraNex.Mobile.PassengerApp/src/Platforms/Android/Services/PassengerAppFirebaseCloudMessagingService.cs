/*
 * Receives Firebase Cloud Messaging events in a non-exported Android service and hands them to the
 * shared messaging manager's Instance. An incoming message is turned into a dictionary and logged.
 * A message whose IsDataOnlyNotification flag is true is rendered through the data-only path, and
 * any other message is rendered as a normal notification bar entry. Both paths use MainActivity as
 * the target and then broadcast that a notification arrived. A refreshed token is broadcast before
 * the base handler runs.
 */
using Android.App;
using Android.Runtime;
using QuateRen.PelraNex.Mobile.Common.Cache;
using QuateRen.PelraNex.Mobile.Common.Entities;
using QuateRen.PelraNex.Mobile.Common.IOC;
using QuateRen.PelraNex.Mobile.Common.Logging;
using QuateRen.PelraNex.Mobile.Common.Managers;
using QuateRen.PelraNex.Mobile.Common.Platforms.Androidd;
using QuateRen.PelraNex.Mobile.Common.Platforms.Androidd.Managers;
using QuateRen.PelraNex.Mobile.PassengerApp.Cache;
using QuateRen.PelraNex.Mobile.PassengerApp.Managers;
using QuateRen.PelraNex.Mobile.PassengerApp.Resources;
using Firebase.Messaging;
using Debug = System.Diagnostics.Debug;

namespace QuateRen.PelraNex.Mobile.PassengerApp.Platforms.Android.Services;

[Service(Exported = false)]
[IntentFilter(new[] { "com.google.firebase.MESSAGING_EVENT" })]
public class PassengerAppFirebaseCloudMessagingService : FirebaseMessagingService
{
    // Serves as both the Android log tag and the prefix for messages in the mobile logger.
    public const string TAG = "PassengerAppFirebaseCloudMessagingService";

    public PassengerAppFirebaseCloudMessagingService()
    {
    }

    // Constructor the .NET Android runtime uses when it wraps an existing Java instance.
    protected PassengerAppFirebaseCloudMessagingService(nint javaReference, JniHandleOwnership transfer) : base(javaReference, transfer)
    {
    }

    public override void OnMessageReceived(RemoteMessage p0)
    {
        // The payload is logged before the null check, and a null dictionary ends the method with
        // no rendering and no broadcast.
        var pushDataAsDictionary = DigiTaxiFirebaseCloudMessagingManager.Instance.ProcessPayloadFromRemoteMessage(p0);
        string payloadtext = DigiTaxiFirebaseCloudMessagingManager.Instance.GetPayloadDebugString(pushDataAsDictionary);

        MobileLogger.Instance.LogInfo($"{TAG} at {nameof(OnMessageReceived)}: Method entered, payload={payloadtext}");

        if (pushDataAsDictionary == null)
        {
            return;
        }

        // Only a stored boxed bool equal to true counts as data-only. A missing key, a false value
        // or a value of another type, such as the string "true", goes to the normal render branch.
        if (pushDataAsDictionary.ContainsKey("IsDataOnlyNotification")
            && pushDataAsDictionary["IsDataOnlyNotification"] as bool? == true)
        {
            global::Android.Util.Log.Debug(TAG, "Notification was data only.");

            if (pushDataAsDictionary.ContainsKey("MessageType"))
            {
                // The 'as string' cast yields null when the value is not a string, and that null
                // is what gets passed to the mapper.
                var pushNotificationType = CommonMobileMappers.MapPushNotificationTypeStringToPushNotificationType(pushDataAsDictionary["MessageType"] as string);
                // The switch has only a default branch, so every mapped type is rendered through
                // the data-only path.
                switch (pushNotificationType)
                {
                    default:
                        DigiTaxiFirebaseCloudMessagingManager.Instance.TryRenderDataOnlyPushAsNotification(this, typeof(MainActivity), pushDataAsDictionary);
                        break;
                }
            }
            else
            {
                // A data-only payload without MessageType is logged to both the debug output and
                // the Android log, and is still rendered the same way.
                Debug.WriteLine("Data only push payload does not contained key: MessageType");
                global::Android.Util.Log.Info(TAG, "Data only push payload does not contained key: MessageType");
                DigiTaxiFirebaseCloudMessagingManager.Instance.TryRenderDataOnlyPushAsNotification(this, typeof(MainActivity), pushDataAsDictionary);
            }
        }
        else
        {
            global::Android.Util.Log.Debug(TAG, "Normal push with notification received, passing it to render.");
            DigiTaxiFirebaseCloudMessagingManager.Instance.RenderPushNotificationToNotificationBar(this, typeof(MainActivity), pushDataAsDictionary);
        }

        // Runs after either render path, so listeners are notified for every non-null payload.
        DigiTaxiFirebaseCloudMessagingManager.Instance.BroadcastNotificationReceived(pushDataAsDictionary);
    }

    public override void OnNewToken(string p0)
    {
        // The new token is broadcast before the base implementation is called.
        DigiTaxiFirebaseCloudMessagingManager.Instance.BroadcastTokenRefresh(p0);
        base.OnNewToken(p0);
    }

    // Any exception thrown while reading the IoC instance is logged, and a fresh manager is then
    // built from the passenger translation resources and a new preference cache.
    private TranslationManager GetTranslationManager()
    {
        try
        {
            return TranslationManager.InstanceInIOCContainer;
        }
        catch (Exception ex)
        {   //TranslationManager instance MIGHT NOT BE not initialized  in IOC even if app is in IOC.
            MobileLogger.Instance.LogException(ex, $"{TAG} at {nameof(GetTranslationManager)}: Failed to retrieve translation manager from IoC.");
            return new TranslationManager(PassengerAppTranslationResources.ResourceManager, new PassengerAppPreferenceCache());
        }
    }
}
