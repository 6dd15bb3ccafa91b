/*
 * Holds a start point and an end point, each as separate longitude and latitude doubles.
 */
namespace QuateRen.PelraNex.Data.Common.GPSHelper
{
    public class FromToGPSCoordinates
    {
        public double LongitudeFrom { get; set; }
        public double LatitudeFrom { get; set; }

        public double LongitudeTo { get; set; }
        public double LatitudeTo { get; set; }
    }
}
