/*
 * Wraps a push notification's key-value payload.
 */
using System.Collections.Generic;

namespace QuateRen.PelraNex.Mobile.Common.Entities.PushNotification
{
    public class PushNotificationPayloadInfo
    {
        public PushNotificationPayloadInfo()
        {
        }

        /// <summary>
        /// Stores the given dictionary reference itself. The parameterless constructor leaves Data
        /// null, and Data cannot be set afterwards.
        /// </summary>
        public PushNotificationPayloadInfo(IDictionary<string, object> payloadData) : this()
        {
            Data = payloadData;
        }

        public IDictionary<string, object> Data { get; }
    }
}
