/*
 * Describes one central message sent to a recipient, with its subject, text, send date and
 * UserMessageState.
 */
using System;
using QuateRen.PelraNex.ServiceData.DTOs.Brand;

namespace QuateRen.PelraNex.ServiceData.DTOs.Driver.CentralMessage
{
    public class CentralMessageInfo
    {
        public long RecipientId { get; set; }
        public string Subject { get; set; }
        public string Text { get; set; }
        public DateTime SendDate { get; set; }
        public UserMessageState State { get; set; }
    }
}
