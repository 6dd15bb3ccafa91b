/*
 * Ride count, price and rating, all doubles so averages can be fractional.
 */
namespace QuateRen.PelraNex.ServiceData.DTOs.DriverOrderStatistic
{
    public class DriverStatistic
    {
        public double RideCount { get; set; }
        public double Price { get; set; }
        public double Rating { get; set; }
    }
}
