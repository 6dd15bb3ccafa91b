/*
 * Describes one e-mail sent for a driver: id, send time, subject, recipient address list and send
 * state.
 */
using System;
using System.Collections.Generic;

namespace QuateRen.PelraNex.ServiceData.DTOs.Driver.Email
{
    public class DriverEmailInfo
    {
        public long EmailId { get; set; }
        public DateTime SendTime { get; set; }
        public string Subject { get; set; }
        public List<string> Recipients { get; set; }
        public EmailSendState SendState { get; set; }
    }
}
