/*
 * Statistics for one period: its kind, start and end, ride count and total income as a double.
 */
using System;

namespace QuateRen.PelraNex.ServiceData.DTOs.Dashboard
{
    public class CashFlowStatsInfo
    {
        public StatsPeriod Period { get; set; }

        public DateTime PeriodStart { get; set; }

        public DateTime PeriodEnd { get; set; }

        public int RideCount { get; set; }

        public double TotalIncome { get; set; }
    }
}
