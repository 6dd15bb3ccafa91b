/*
 * Forwards the Firebase push plugin's opened and received events to the app's
 * PushNotificationManager. Each method calls ThrowIfNull on the manager, wraps the event's Data in
 * a PushNotificationPayloadInfo, and calls the matching manager handler. Any exception, including
 * one raised for a null manager or by the handler itself, is logged and not rethrown, so nothing
 * propagates back into the plugin's event dispatch.
 */
using System;
using QuateRen.PelraNex.Mobile.Common.Entities;
using QuateRen.PelraNex.Mobile.Common.Entities.PushNotification;
using QuateRen.PelraNex.Mobile.Common.Extensions;
using QuateRen.PelraNex.Mobile.Common.Logging;
using QuateRen.PelraNex.Mobile.Common.Managers;
using Plugin.FirebasePushNotifications;

namespace QuateRen.PelraNex.Mobile.Common.Proxy
{
    public class CrossGeeksPushNotifToCustomPushNotifLogicProxy
    {
        public static void ProxyOpenedEvent(PushNotificationManager managerInstance, FirebasePushNotificationDataEventArgs e)
        {
            try
            {
                managerInstance.ThrowIfNull(nameof(managerInstance));
                managerInstance.OnNotificationOpened(MapFirebasePushNotificationResponseEventArgsToPushPayloadInfo(e));
            }
            catch (Exception ex)
            {
                MobileLogger.Instance.LogException(ex, "Could not proxy push notification opened event, exception occured");
            }
        }

        public static void ProxyReceivedEvent(PushNotificationManager managerInstance, FirebasePushNotificationDataEventArgs e)
        {
            try
            {
                managerInstance.ThrowIfNull(nameof(managerInstance));
                managerInstance.OnNotificationReceived(MapFirebasePushNotificationDataEventArgsToPushPayloadInfo(e));
            }
            catch (Exception ex)
            {
                MobileLogger.Instance.LogException(ex, "Could not proxy push notification received event, exception occured");
            }
        }

        /// <summary>
        /// Both mappers copy only args.Data into the payload, so opened and received events carry
        /// the same content and no other event-argument fields are passed on.
        /// </summary>
        private static PushNotificationPayloadInfo MapFirebasePushNotificationResponseEventArgsToPushPayloadInfo(FirebasePushNotificationDataEventArgs args)
        {
            return new PushNotificationPayloadInfo(args.Data);
        }

        private static PushNotificationPayloadInfo MapFirebasePushNotificationDataEventArgsToPushPayloadInfo(FirebasePushNotificationDataEventArgs args)
        {
            return new PushNotificationPayloadInfo(args.Data);
        }
    }
}
