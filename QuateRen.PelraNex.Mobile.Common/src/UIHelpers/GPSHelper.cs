/*
 * Converts degree coordinates to radians and applies the haversine and initial-bearing formulas on
 * a sphere of fixed radius; RadiansToDegrees turns a bearing into a compass angle.
 */
namespace QuateRen.PelraNex.Mobile.Common.UIHelpers
{
    /// <summary>
    /// Great-circle calculations on WGS84 coordinates given in degrees.
    /// </summary>
    public static class GPSHelper
    {
        private const double EarthRadiusInMeters = 6371000d;

        /// <summary>
        /// Distance in metres (haversine).
        /// </summary>
        public static double CalculateDistanceFromCoordinate(double latitude1, double longitude1, double latitude2, double longitude2)
        {
            double deltaLatitude = DegreesToRadians(latitude2 - latitude1);
            double deltaLongitude = DegreesToRadians(longitude2 - longitude1);
            // a is the squared half-chord. For two points one degree of latitude apart on one
            // meridian, a is about 7.6e-5, which gives roughly 111,195 m.
            double a = Math.Pow(Math.Sin(deltaLatitude / 2), 2)
                + Math.Cos(DegreesToRadians(latitude1)) * Math.Cos(DegreesToRadians(latitude2)) * Math.Pow(Math.Sin(deltaLongitude / 2), 2);
            return EarthRadiusInMeters * 2 * Math.Atan2(Math.Sqrt(a), Math.Sqrt(1 - a));
        }

        /// <summary>
        /// Extension form for Location values, delegating to the degree overload.
        /// </summary>
        public static double CalculateDistanceFromCoordinate(this Location from, Location to)
        {
            return CalculateDistanceFromCoordinate(from.Latitude, from.Longitude, to.Latitude, to.Longitude);
        }

        /// <summary>
        /// Initial bearing from the first point to the second, in radians clockwise from north.
        /// </summary>
        public static double CalculateBearing(double latitude1, double longitude1, double latitude2, double longitude2)
        {
            double lat1 = DegreesToRadians(latitude1);
            double lat2 = DegreesToRadians(latitude2);
            double deltaLongitude = DegreesToRadians(longitude2 - longitude1);
            double y = Math.Sin(deltaLongitude) * Math.Cos(lat2);
            double x = Math.Cos(lat1) * Math.Sin(lat2) - Math.Sin(lat1) * Math.Cos(lat2) * Math.Cos(deltaLongitude);
            // Atan2 yields -π..π, so westerly bearings come out negative until passed through
            // RadiansToDegrees, which adds 360 before the modulo: -π/2 gives -90 + 360 = 270.
            return Math.Atan2(y, x);
        }

        /// <summary>
        /// Normalised to 0..360.
        /// </summary>
        public static double RadiansToDegrees(double radians) => (radians * 180d / Math.PI + 360d) % 360d;

        private static double DegreesToRadians(double degrees) => degrees * Math.PI / 180d;
    }
}
