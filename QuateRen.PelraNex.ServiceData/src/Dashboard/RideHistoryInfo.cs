/*
 * One row of ride history per period and taxi brand, with ride, declined, accepted, completed and
 * complaint counts.
 */
using System;

namespace QuateRen.PelraNex.ServiceData.DTOs.Dashboard
{
    public class RideHistoryInfo
    {
        /// <summary>
        /// Row number travels with the data, so the row order can be kept.
        /// </summary>
        public int RowNum { get; set; }

        public DateTime PeriodStart { get; set; }

        public DateTime PeriodEnd { get; set; }

        public string TaxiBrandName { get; set; }

        public int RideCount { get; set; }

        public int DeclinedCount { get; set; }

        public int AcceptedCount { get; set; }

        public int CompletedCount { get; set; }

        public int ComplaintCount { get; set; }

        /// <summary>
        /// Same count fields as RideStatsInfo, which groups by service area instead of period and
        /// brand.
        /// </summary>
        public int InProcessComplaintCount { get; set; }
    }
}
