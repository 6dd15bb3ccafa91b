/*
 * Links a period balance to the call ids of its commission and penalty invoice inserts, and either
 * id may be null.
 */
namespace QuateRen.PelraNex.ServiceData.DTOs.Accounting
{
    public class PeriodBalanceInvoices
    {
        public long PeriodBalanceId { get; set; }

        public long? CommissionInvoiceInsertCallId { get; set; }

        public long? PenaltyInvoiceInsertCallId { get; set; }
    }
}
