using System;
using System.Collections.Generic;

namespace QuateRen.PelraNex.ServiceData.DTOs.Reports
{
    /// <summary>
    /// Számla riport készítésének bemenő paraméterei
    /// </summary>
    public class InvoiceReportRequest
    {
        public long TaxiBrandId { get; set; }
        /// <summary>
        /// This chooses between the date range and the invoice-number range. Only the chosen pair
        /// is expected to be filled.
        /// </summary>
        public bool FilterByDateRange { get; set; }
        public string StartInvoiceNumber { get; set; }
        public string EndInvoiceNumber { get; set; }
        public string CompanyTaxNumber { get; set; }
        /// <summary>
        /// Nullable, because these dates matter only when FilterByDateRange is true.
        /// </summary>
        public DateTime? StartDate { get; set; }
        public DateTime? EndDate { get; set; }
        /// <summary>
        /// These addresses receive the finished report. That explains the empty response type.
        /// </summary>
        public List<string> RecipientEmailAddresses { get; set; }
        public string CultureCode { get; set; }        
    }

    /// <summary>
    /// Számla riport készítésének eredménye
    /// </summary>
    public class InvoiceReportResponse
    {
        // Nem kell visszaadni semmit
    }
}
