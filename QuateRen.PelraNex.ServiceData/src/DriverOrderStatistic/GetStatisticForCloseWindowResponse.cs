/*
 * Three weekly DriverStatistic sets, best, own and average, plus the current and next commission
 * percent and a missing ride count.
 */
using QuateRen.PelraNex.Common.CommunicationBase;

namespace QuateRen.PelraNex.ServiceData.DTOs.DriverOrderStatistic
{
    public class GetStatisticForCloseWindowResponse : ResponseBase
    {
        public DriverStatistic WeeklyBest { get; set; }
        public DriverStatistic WeeklyOwn { get; set; }
        public DriverStatistic WeeklyAverage { get; set; }
        /// <summary>
        /// Commission percentages are whole ints, so 12.5 percent cannot be expressed.
        /// </summary>
        public int ComissionPercent { get; set; }
        public int NextComissionPercent { get; set; }
        public int MissingRideCount { get; set; }
    }
}
