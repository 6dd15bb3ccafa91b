/*
 * Serializable receipt email input: recipients, subject, string parameters, culture code and the
 * receipt insert call id. Unlike the invoice variant, it has no template name.
 */
using QuateRen.PelraNex.ServiceData.DTOs.Common;
using System;
using System.Collections.Generic;

namespace QuateRen.PelraNex.ServiceData.DTOs.AsyncCall
{
    [Serializable]
    public class EmailReceiptRequestObject
    {
        public List<string> RecipientList { get; set; }
        public string Subject { get; set; }
        public Dictionary<string, string> Parameters { get; set; }
        public long InsertReceiptCallId { get; set; }
        public string CultureCode { get; set; }
    }
}
