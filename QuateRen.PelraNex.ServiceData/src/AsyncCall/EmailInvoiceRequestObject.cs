/*
 * Serializable invoice email input: recipients, subject, template name with its string parameters,
 * culture code, and the id of the invoice insert call the email refers to.
 */
using QuateRen.PelraNex.ServiceData.DTOs.Common;
using System;
using System.Collections.Generic;

namespace QuateRen.PelraNex.ServiceData.DTOs.AsyncCall
{
    [Serializable]
    public class EmailInvoiceRequestObject
    {
        public List<string> RecipientList { get; set; }
        public string Subject { get; set; }
        public Dictionary<string, string> Parameters { get; set; }
        public string TemplateName { get; set; }
        public long InsertInvoiceCallId { get; set; }
        public string CultureCode { get; set; }
    }
}
