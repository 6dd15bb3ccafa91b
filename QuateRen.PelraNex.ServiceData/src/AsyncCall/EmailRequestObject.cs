/*
 * Serializable generic email input: recipients, subject, a template name with string parameters,
 * attachment file paths, and nullable driver and email ids.
 */
using System;
using System.Collections.Generic;

namespace QuateRen.PelraNex.ServiceData.DTOs.AsyncCall
{
    [Serializable]
    public class EmailRequestObject
    {
        public List<string> RecipientList { get; set; }
        public string Subject { get; set; }
        public Dictionary<string, string> Parameters { get; set; }
        public string TemplateName { get; set; }
        public List<string> AttachmentPaths { get; set; }
        public long? DriverId { get; set; }
        public long? EmailId { get; set; }
    }
}
