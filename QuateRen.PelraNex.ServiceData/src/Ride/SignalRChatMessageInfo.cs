/*
 * One chat message with its send time; IsDriverToCustomer gives the direction.
 */
using System;

namespace QuateRen.PelraNex.ServiceData.DTOs.Ride
{
    public class SignalRChatMessageInfo
    {
        public DateTime SentTime { get; set; }

        public string MessageContent { get; set; }

        public bool IsDriverToCustomer { get; set; }
    }
}
