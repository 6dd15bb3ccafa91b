/*
 * Turns a local notification request into the same key-value data a push message would carry and
 * hands it to the cloud messaging manager, which does the actual rendering. The request's priority
 * picks the path: High goes through the data-only-push handler with a channel looked up by push
 * type, Normal through the plain notification-bar renderer. The activity type given at
 * construction is passed to both paths. Removal cancels a posted notification by id through the
 * system notification manager. Both public methods log and swallow any exception instead of
 * passing it to the caller.
 */
using System;
using System.Collections.Generic;
using Android.Content;
using Android.Graphics;
using Android.Media;
using Android.OS;
using QuateRen.PelraNex.Mobile.Common.Logging;
using QuateRen.PelraNex.Mobile.Common.Entities;
using QuateRen.PelraNex.Mobile.Common.Entities.PushNotification;
using QuateRen.PelraNex.Mobile.Common.Interfaces;
using QuateRen.PelraNex.Mobile.Common.Managers;
using QuateRen.PelraNex.Mobile.Common.Platforms.Androidd.Managers;
using AndroidApp = Android.App;
using AndroidMaui = Microsoft.Maui.ApplicationModel;

namespace QuateRen.PelraNex.Mobile.Common.Platforms.Androidd.Services
{
    /// <summary>
    /// Posts app-defined notifications to the status bar through the cloud messaging manager,
    /// choosing the path by priority.
    /// </summary>
    public class NotificationDisplayer : INotificationDisplayer
    {
        /// <summary>
        /// Set once in the constructor and checked there, so it is never null when either rendering
        /// path receives it.
        /// </summary>
        private readonly Type _activityType;

        public NotificationDisplayer(Type activityType)
        {
            _activityType = activityType ?? throw new ArgumentNullException(nameof(activityType));
        }

        /// <summary>
        /// Virtual, so a subclass can replace the whole rendering decision while keeping the same
        /// request shape.
        /// </summary>
        public virtual void RenderToNotificationBar(RenderToNotificationBarRequest request)
        {
            try
            {
                if (request == null)
                {
                    // Thrown inside the try, so a null request is only logged by the catch below
                    // and nothing is shown.
                    throw new ArgumentNullException(nameof(request));
                }

                // Keys mirror the data a push would carry, so the manager can render local
                // requests and real pushes the same way.
                var data = new Dictionary<string, object>
                {
                    { "action_notification_id", request.Id },
                    { "Title", request.Title },
                    { "Message", request.Body },
                    { "MessageType", request.Type },
                };

                switch (request.Priority)
                {
                    // High priority goes through the data-only-push path, which may start the
                    // activity directly instead of only posting a notification.
                    case CommonMobileEnumValues.NotificationPriority.High:
                        {
                            // Notification channels exist only from API 26, so the channel id is
                            // looked up there and null is passed on older systems; request.Type is
                            // turned into its enum name to pick the channel, and request.Id is
                            // passed both inside data and as its own argument.
                            DigiTaxiFirebaseCloudMessagingManager.Instance.StartActivityOrDisplayPendingNotificationFromDataOnlyPush(
                                                                                AndroidMaui.Platform.AppContext,
                                                                                _activityType,
                                                                                null,
                                                                                null,
                                                                                (int)Build.VERSION.SdkInt >= 26
                                                                                    ? DigiTaxiFirebaseCloudMessagingManager.Instance.GetNotificationChannelForPushType(AndroidMaui.Platform.AppContext, request.Type.ToString()).Id
                                                                                    : null,
                                                                                data,
                                                                                request.Id);
                        }
                        break;

                    // Full intent nélkül pusholunk
                    case CommonMobileEnumValues.NotificationPriority.Normal:
                        {
                            // Unlike the High path, no channel id or separate notification id is
                            // passed here; the manager gets only the context, the activity type
                            // and the data.
                            DigiTaxiFirebaseCloudMessagingManager.Instance.RenderPushNotificationToNotificationBar(AndroidMaui.Platform.AppContext, _activityType, data);
                        }
                        break;

                    // Unknown priorities are logged and nothing is shown.
                    default:
                        {
                            // A priority cast from an integer that matches no enum member also
                            // lands here.
                            MobileLogger.Instance.LogError($"{nameof(NotificationDisplayer)} at {nameof(RenderToNotificationBar)}: {nameof(request.Priority)}={request.Priority} unknown value.");
                        }
                        break;
                }
            }
            catch (Exception e)
            {
                MobileLogger.Instance.LogException(e, $"{nameof(NotificationDisplayer)} at {nameof(RenderToNotificationBar)}: Exception occured.");
            }
        }


        public void RemoveFromNotificationBar(int notificationId)
        {
            try
            {
                // The id must match the one used when posting, here request.Id, or nothing is
                // cancelled.
                var notificationManager = AndroidMaui.Platform.AppContext.GetSystemService(Context.NotificationService) as AndroidApp.NotificationManager;
                // The as-cast yields null when the service is missing or of another type, and the
                // cancel is then skipped without any log.
                if (notificationManager != null)
                {
                    notificationManager.Cancel(notificationId);
                }
            }
            catch (Exception e)
            {
                // The id is logged so that a failed cancel can be matched to the notification it
                // was meant to remove.
                MobileLogger.Instance.LogException(e, $"{nameof(NotificationDisplayer)} at {nameof(RemoveFromNotificationBar)}: Failed to remove {nameof(notificationId)}={notificationId}");
            }
        }
    }
}
