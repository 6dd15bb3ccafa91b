/*
 * Input for issuing a commission invoice. It holds ids for the brand, service area, ride,
 * recipient company and driver, a currency code and a reason value. It also holds a list of rows,
 * and each row carries just a gross amount.
 */
using System.Collections.Generic;

namespace QuateRen.PelraNex.ServiceData.DTOs.Accounting
{
    public class CommissionInvoiceData
    {
        public string Currency { get; set; }
        public long TaxiBrandId { get; set; }
        public long ServiceAreaId { get; set; }
        public long RideId { get; set; }
        public long RecipientCompanyId { get; set; }
        public long DriverId { get; set; }
        public List<CommissionInvoiceRows> InvoiceRows { get; set; }
        public InvoiceIssueReason InvoiceIssueReason { get; set; }
    }

    public class CommissionInvoiceRows
    {
        public double GrossAmount { get; set; }
    }
}
