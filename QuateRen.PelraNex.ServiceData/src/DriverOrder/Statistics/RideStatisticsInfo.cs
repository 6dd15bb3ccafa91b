/*
 * Aggregate ride statistics: the total count, counts by weekday, successful and unsuccessful
 * counts, a float success ratio, and the hours and kilometres spent in rides.
 */
namespace QuateRen.PelraNex.ServiceData.DTOs.DriverOrder.Statistics
{
    public class RideStatisticsInfo
    {
        public long TotalRideCount { get; set; }
        public long[] WeekdaysRideCount { get; set; }
        public long UnsuccessfulRideCount { get; set; }
        public long SuccessfulRideCount { get; set; }
        public float SuccessfulToTotalRatioCount { get; set; }
        public double HoursSpentInRide { get; set; }
        public double KmsSpentInRide { get; set; }
    }
}
