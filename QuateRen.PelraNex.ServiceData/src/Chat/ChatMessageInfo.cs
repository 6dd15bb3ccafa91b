/*
 * One chat message of a ride between customer and driver, with its id, text, sent time, and
 * IsDriverToCustomer giving its direction.
 */
using System;

namespace QuateRen.PelraNex.ServiceData.DTOs.Chat
{
    public class ChatMessageInfo
    {
        public long MessageId { get; set; }

        public string MessageContent { get; set; }

        public bool IsDriverToCustomer { get; set; }

        public DateTime SentTime { get; set; }

        public long RideId { get; set; }

        public long CustomerId { get; set; }

        public long DriverId { get; set; }
    }
}
