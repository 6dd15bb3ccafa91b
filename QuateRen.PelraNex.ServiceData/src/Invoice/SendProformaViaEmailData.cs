/*
 * Email job data for a proforma: the proforma head id, a culture code, the recipient, a template
 * name and a string-to-string parameter map.
 */
using System.Collections.Generic;

namespace QuateRen.PelraNex.ServiceData.DTOs.Invoice
{
    public class SendProformaViaEmailData
    {
        public long ProformaHeadId { get; set; }
        public string CultureCode { get; set; }
        public string Recipient { get; set; }
        public Dictionary<string, string> Parameters { get; set; }
        public string TemplateName { get; set; }        
    }
}
