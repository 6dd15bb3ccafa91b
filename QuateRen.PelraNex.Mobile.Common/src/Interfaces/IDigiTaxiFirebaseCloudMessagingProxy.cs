/*
 * Firebase Cloud Messaging proxy with events for received and opened notifications, which carry
 * payload info, and for refreshed tokens.
 */
using QuateRen.PelraNex.Mobile.Common.Entities.PushNotification;
using System;

namespace QuateRen.PelraNex.Mobile.Common.Interfaces
{
    public interface IDigiTaxiFirebaseCloudMessagingProxy
    {
        event Action<PushNotificationPayloadInfo> OnNotificationReceived;
        event Action<PushNotificationPayloadInfo> OnNotificationOpened;
        event Action<string> OnTokenRefreshed;
    }
}
