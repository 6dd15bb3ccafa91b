using QuateRen.PelraNex.Mobile.Common.Entities.PushNotification;

namespace QuateRen.PelraNex.Mobile.Common.Platforms.Androidd.Interfaces
{
    /// <summary>
    /// Raising side of the push events; each Fire method matches one event on
    /// IDigiTaxiFirebaseCloudMessagingProxy.
    /// </summary>
    public interface IFirebaseCloudMessageEventBroadcaster
    {
        /// <summary>
        /// Értesítésre kattintás jelzése
        /// </summary>
        void FireNotficationOpenedEvent(PushNotificationPayloadInfo info);

        /// <summary>
        /// Felhasználó értesítést kap
        /// </summary>
        void FireNotificationReceivedEvent(PushNotificationPayloadInfo info);

        /// <summary>
        /// Token frissült
        /// </summary>
        void FireTokenRefreshedEvent(string newToken);
    }
}
