/*
 * Carries one accounting period's totals for a driver: amount and currency, ride count, a period
 * balance id, and the Start and End bounds of the period.
 */
using System;

namespace QuateRen.PelraNex.ServiceData.DTOs.Driver.Accounting
{
    public class AccountingInfo
    {
        public string AccountingCode { get; set; }
        public long PeriodBalanceId { get; set; }
        public double Amount { get; set; }
        public string Currency { get; set; }
        public int RideCount { get; set; }
        public DateTime Start { get; set; }
        public DateTime End { get; set; }
    }
}
