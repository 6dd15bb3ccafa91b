/*
 * Holds an estimated price, a distance and an integer duration together.
 */
namespace QuateRen.PelraNex.ServiceData.DTOs.EstimatedSum
{
    public class CalculateEstimatedSum
    {
        public double Price { get; set; }
        public double Distance { get; set; }
        public int Duration { get; set; }
    }
}
