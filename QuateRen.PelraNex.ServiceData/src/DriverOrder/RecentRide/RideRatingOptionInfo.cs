/*
 * Pairs a rating option name with a numeric double value.
 */
namespace QuateRen.PelraNex.ServiceData.DTOs.DriverOrder.RecentRide
{
    public class RideRatingOptionInfo
    {
        public double Value { get; set; }
        public string Name { get; set; }
    }
}
