/*
 * Serializable technical email input with the same fields as EmailRequestObject plus a free-text
 * message. Those shared fields are recipients, subject, template and parameters, attachments, and
 * nullable driver and email ids. It does not inherit from that type, so a change to one does not
 * carry over to the other.
 */
using QuateRen.PelraNex.ServiceData.DTOs.Common;
using System;
using System.Collections.Generic;

namespace QuateRen.PelraNex.ServiceData.DTOs.AsyncCall
{
    [Serializable]
    public class TechnicalEmailRequestObject
    {
        public List<string> RecipientList { get; set; }
        public string Subject { get; set; }
        public Dictionary<string, string> Parameters { get; set; }
        public string TemplateName { get; set; }
        public List<string> AttachmentPaths { get; set; }
        public long? DriverId { get; set; }
        public long? EmailId { get; set; }
        public string Message { get; set; }
    }
}
