/*
 * Holds a driver's total, weekly and monthly ride counts alongside a ride-count goal.
 */
namespace QuateRen.PelraNex.ServiceData.DTOs.Driver
{
    public class DashboardToGo
    {
        public int RideCount { get; set; }
        public int WeeklyRideCount { get; set; }
        public int MonthlyRideCount { get; set; }
        public int GoalRideNumber { get; set; }
    }
}
