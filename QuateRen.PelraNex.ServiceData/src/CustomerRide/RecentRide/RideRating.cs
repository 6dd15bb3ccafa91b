/*
 * Holds separate car and driver ratings as double values.
 */
namespace QuateRen.PelraNex.ServiceData.DTOs.CustomerRide.RecentRide
{
    public class RideRating
    {
        public double CarRating { get; set; }
        public double DriverRating { get; set; }
    }
}
