/*
 * Input for a master invoice report over a range of invoice numbers. The issuer company and the
 * start and end dates are nullable, so those filters may be absent. The brand id is a plain long
 * and always holds a value, 0 by default.
 */
using System;
using System.Collections.Generic;

namespace QuateRen.PelraNex.ServiceData.DTOs.AsyncCall
{
    public class MasterInvoiceReportRequestObject
    {
        public string FileNameWithoutExt { get; set; }
        public string StartInvoiceNumber { get; set; }
        public string EndInvoiceNumber { get; set; }
        public long? IssuerCompanyId { get; set; }
        public DateTime? StartDate { get; set; }
        public DateTime? EndDate { get; set; }
        public List<string> RecipientEmailAddresses { get; set; }
        public string CultureCode { get; set; }
        public long BrandId { get; set; }
    }
}
