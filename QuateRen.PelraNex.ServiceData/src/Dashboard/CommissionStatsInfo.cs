/*
 * Total commission for a period bounded by start and end dates.
 */
using System;

namespace QuateRen.PelraNex.ServiceData.DTOs.Dashboard
{
    public class CommissionStatsInfo
    {
        public DateTime PeriodStart { get; set; }

        public DateTime PeriodEnd { get; set; }

        public double TotalCommission { get; set; }
    }
}
