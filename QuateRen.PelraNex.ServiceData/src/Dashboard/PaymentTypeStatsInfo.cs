/*
 * Counts of cash and SimplePay payments for one period, with its kind, start and end.
 */
using System;

namespace QuateRen.PelraNex.ServiceData.DTOs.Dashboard
{
    public class PaymentTypeStatsInfo
    {
        public StatsPeriod Period { get; set; }

        public DateTime PeriodStart { get; set; }

        public DateTime PeriodEnd { get; set; }

        public int CashPaymentCount { get; set; }

        public int SimplePayCount { get; set; }
    }
}
