/*
 * Request to show a notification in the notification bar with an id, title, body and type.
 * Priority is nullable, so it can be left unspecified.
 */
using QuateRen.PelraNex.Mobile.Common.Entities.PushNotification;
using System;

namespace QuateRen.PelraNex.Mobile.Common.Entities
{
    public class RenderToNotificationBarRequest
    {
        public Int32 Id { get; set; }
        public String Title { get; set; }
        public String Body { get; set; }
        public CommonMobileEnumValues.PushNotificationType Type { get; set; }
        public CommonMobileEnumValues.NotificationPriority? Priority { get; set; }
    }
}
