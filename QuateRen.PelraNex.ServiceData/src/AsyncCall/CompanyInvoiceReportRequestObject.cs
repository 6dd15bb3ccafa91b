/*
 * Input for a company invoice report. It holds an output file name without extension, the issuing
 * company id, a date range, recipient addresses and a culture code. BrandId is nullable and may be
 * left unset.
 */
using System;
using System.Collections.Generic;

namespace QuateRen.PelraNex.ServiceData.DTOs.AsyncCall
{
    public class CompanyInvoiceReportRequestObject
    {
        public string FileNameWithoutExt { get; set; }
        public long IssuerCompanyId { get; set; }
        public DateTime StartDate { get; set; }
        public DateTime EndDate { get; set; }
        public List<string> RecipientEmailAddresses { get; set; }
        public string CultureCode { get; set; }
        public long? BrandId { get; set; }
    }
}
