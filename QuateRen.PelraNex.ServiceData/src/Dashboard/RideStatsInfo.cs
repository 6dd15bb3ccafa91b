/*
 * Ride, declined, accepted, completed and complaint counts for one service area, with no time
 * range of its own.
 */
namespace QuateRen.PelraNex.ServiceData.DTOs.Dashboard
{
    public class RideStatsInfo
    {
        public string ServiceAreaName { get; set; }

        public int RideCount { get; set; }

        public int DeclinedCount { get; set; }

        public int AcceptedCount { get; set; }

        public int CompletedCount { get; set; }

        public int ComplaintCount { get; set; }

        public int InProcessComplaintCount { get; set; }
    }
}
