/*
 * Serves as both the event source that other code subscribes to and the broadcaster that platform
 * code calls. Each Fire method raises the matching event with its argument and does nothing when
 * there are no subscribers.
 */
using System;
using QuateRen.PelraNex.Mobile.Common.Entities.PushNotification;
using QuateRen.PelraNex.Mobile.Common.Interfaces;
using QuateRen.PelraNex.Mobile.Common.Platforms.Androidd.Interfaces;

namespace QuateRen.PelraNex.Mobile.Common.Platforms.Androidd.Services
{
    public class DigiTaxiFirebaseCloudMessagingProxy : IDigiTaxiFirebaseCloudMessagingProxy, IFirebaseCloudMessageEventBroadcaster
    {
        /// <summary>
        /// Handlers run synchronously on the thread that calls the Fire method. An exception from
        /// one handler skips the remaining handlers and reaches that caller.
        /// </summary>
        public event Action<PushNotificationPayloadInfo> OnNotificationReceived;
        public event Action<PushNotificationPayloadInfo> OnNotificationOpened;
        public event Action<string> OnTokenRefreshed;

        public void FireNotficationOpenedEvent(PushNotificationPayloadInfo info)
        {
            OnNotificationOpened?.Invoke(info);
        }

        public void FireNotificationReceivedEvent(PushNotificationPayloadInfo info)
        {
            OnNotificationReceived?.Invoke(info);
        }

        public void FireTokenRefreshedEvent(string newToken)
        {
            OnTokenRefreshed?.Invoke(newToken);
        }
    }
}
