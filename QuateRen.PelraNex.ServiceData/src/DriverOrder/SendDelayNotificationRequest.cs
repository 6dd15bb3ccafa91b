/*
 * Wraps one SendDelayNotificationInfo under the shorter property name DelayNotificationInfo.
 */
using QuateRen.PelraNex.Common.CommunicationBase;

namespace QuateRen.PelraNex.ServiceData.DTOs.DriverOrder
{
    public class SendDelayNotificationRequest : RequestBase
    {
        public SendDelayNotificationInfo DelayNotificationInfo { get; set; }
    }
}
