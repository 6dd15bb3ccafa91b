/*
 * Shows Android local notifications that tell the user a text-to-speech locale is missing.
 * Initialize must run first, because it registers the localization channel. DisplayNotification
 * later looks that channel up by id and passes its Id to the builder, so without the channel the
 * lookup is null and the display throws, which the caller's catch only logs. Title and body are
 * translated for the current culture. Each notification gets a fresh id from PreferenceCacheBase,
 * so several can stack. Tapping one opens the activity type given to the constructor.
 */
using QuateRen.PelraNex.Mobile.Common.Cache;
using QuateRen.PelraNex.Mobile.Common.Interfaces;
using QuateRen.PelraNex.Mobile.Common.IOC;
using QuateRen.PelraNex.Mobile.Common.Logging;
using QuateRen.PelraNex.Mobile.Common.Managers;
using System;
using System.Collections.Generic;
using Android.Content;
using AndroidX.Core.App;
using AndroidApp = Android.App;
using JavaLocale = Java.Util.Locale;
using AndroidUri = Android.Net;
using AndroidApplicationModel = Microsoft.Maui.ApplicationModel;
using AndroidMedia = Android.Media;
using AndroidRuntime = Android.Runtime;
using Android.Media;

namespace QuateRen.PelraNex.Mobile.Common.Platforms.Androidd.Services
{
    [Obsolete("Ideiglenes megoldás amíg az egyedi pushnoti kezelés fejlesztés élesbe nem áll.")]
    public class LocalNotificationDisplayer : ILocalNotificationDisplayer
    {
        /// <summary>
        /// Creation in EnsureLocalizationNotificationChannel and the lookup in DisplayNotification
        /// both use this id, so they must match.
        /// </summary>
        private const string LocalizationNotificationChannelId = "localization_notification_channel";

        /// <summary>
        /// Activity opened by a notification tap; the constructor rejects null.
        /// </summary>
        private readonly Type _activityType;

        /// <summary>
        /// Set only after the channel is created without error, so a failed attempt lets a later
        /// Initialize call retry.
        /// </summary>
        private bool isInitialized;

        public LocalNotificationDisplayer(Type activityType)
        {
            _activityType = activityType ?? throw new ArgumentNullException(nameof(activityType));
        }

        public void Initialize()
        {
            try
            {
                if (isInitialized)
                {
                    return;
                }

                EnsureLocalizationNotificationChannel();

                isInitialized = true;
            }
            catch (Exception e)
            {
                MobileLogger.Instance.LogException(e, $"{nameof(LocalNotificationDisplayer)} at {nameof(Initialize)}: Exception occured.");
            }
        }

        public void DisplayMissingLocaleNotification(string cultureName)
        {
            try
            {
                // nameof(cultureName) yields "cultureName", so the placeholder replaced in the
                // body translation is "$cultureName$". For "de-DE" that placeholder becomes
                // "de-DE".
                List<System.Collections.Generic.KeyValuePair<string, string>> replace_variables_list = new List<System.Collections.Generic.KeyValuePair<string, string>>()
                {
                    new System.Collections.Generic.KeyValuePair<string, string>($"${nameof(cultureName)}$", cultureName),
                };

                DisplayNotification(LocalizationNotificationChannelId,
                                     TranslationManager.InstanceInIOCContainer.GetTranslationByKeyForCurrentCulture("TextToSpeechLocaleNotFoundNotificationTitle"),
                                        TranslationManager.InstanceInIOCContainer.GetTranslationWithReplacedVariablesForCurrentCulture("TextToSpeechLocaleNotFoundNotificationBody", replace_variables_list));
            }
            catch (Exception e)
            {
                MobileLogger.Instance.LogException(e, $"{nameof(LocalNotificationDisplayer)} at {nameof(DisplayMissingLocaleNotification)}: Exception occured.");
            }
        }

        private void DisplayNotification(string channelId, string title, string text)
        {
            // mindig legyen azonosító, hogy több is legyen feltolva és ne fedjék egymást!
            var notification_id = Resolver.Resolve<PreferenceCacheBase>().GenerateNextNotificationId();

            // The app's own icon from ApplicationInfo is used as the small status-bar icon.
            var smallIconResourceId = AndroidApp.Application.Context.ApplicationInfo.Icon;

            var actionIntent = new Intent(AndroidApp.Application.Context.ApplicationContext, _activityType);
            // A random request code keeps this PendingIntent distinct from earlier ones built from
            // an equal intent, so the system does not return an existing one.
            var actionRequestCode = new Java.Util.Random().NextInt();


            // Mutability is stated explicitly because Android 12 and later require every
            // PendingIntent to declare it.
            var actionPendingIntent = AndroidApp.PendingIntent.GetActivity(AndroidApp.Application.Context.ApplicationContext, actionRequestCode, actionIntent, AndroidApp.PendingIntentFlags.Mutable);

            var manager = GetNotificationManager(AndroidApp.Application.Context.ApplicationContext);
            // Null if Initialize never created the channel, which makes channel.Id below throw.
            var channel = manager.GetNotificationChannel(channelId);

            // Priority and category matter on Android versions without channels; on newer versions
            // the channel's High importance decides heads-up display. BigTextStyle lets a long
            // body expand, and AutoCancel removes the notification once it is tapped.
            var builder = new NotificationCompat.Builder(AndroidApp.Application.Context.ApplicationContext, channel.Id)
               .SetContentText(text)
               .SetSmallIcon(smallIconResourceId)
               .SetContentTitle(title)
               .SetVibrate(new long[] { 1000 })
               .SetContentIntent(actionPendingIntent)
               .SetPriority(NotificationCompat.PriorityMax)
               .SetCategory(AndroidApp.Notification.CategoryCall)
               .SetAutoCancel(true)
               .SetStyle(new NotificationCompat.BigTextStyle().BigText(text));

            manager.Notify(notification_id, builder.Build());
        }
        
        private AndroidApp.NotificationManager GetNotificationManager( Android.Content.Context context)
        {
            return context.GetSystemService(Context.NotificationService) as AndroidApp.NotificationManager;
        }

        private void EnsureLocalizationNotificationChannel()
        {
            // Re-creating a channel with an existing id only updates its name and description, so
            // repeated calls are harmless. The sound, lights and vibration set here are fixed from
            // the first creation.
            var channel = new AndroidApp.NotificationChannel(LocalizationNotificationChannelId, "Lokalizáció", AndroidApp.NotificationImportance.High)
            {
                Description = "Nyelvesítéssel kapcsolatos értesítések"
            };

            channel.EnableLights(true);
            channel.EnableVibration(true);

            // Default notification sound, paired with notification-usage attributes; the legacy
            // stream type covers older audio routing.
            AndroidUri.Uri callUri = AndroidMedia.RingtoneManager.GetDefaultUri(AndroidMedia.RingtoneType.Notification);

            var audioAttributes = new AndroidMedia.AudioAttributes.Builder()
                                    .SetUsage(AndroidMedia.AudioUsageKind.Notification)
                                    .SetContentType(AndroidMedia.AudioContentType.Sonification)
                                    .SetLegacyStreamType(AndroidMedia.Stream.Notification)
                                    .Build();

            channel.SetSound(callUri, audioAttributes);

            var manager = GetNotificationManager(AndroidApp.Application.Context.ApplicationContext);
            manager.CreateNotificationChannel(channel);
        }
    }
}
