/*
 * One unread chat message, with its id, driver id, content, sent time and the driver's email
 * address.
 */
using System;

namespace QuateRen.PelraNex.ServiceData.DTOs.TechnicalChat
{
    public class UnreadChatMessageInfo
    {
        public long MessageId { get; set; }
        public long DriverId { get; set; }
        public string MessageContent { get; set; }
        public DateTime SentTime { get; set; }

        public string DriverEmailAddress { get; set; }
    }
}
