/*
 * Holds a driver's coordinates and optional bearing, which only the constructor sets; ToPosition
 * turns them into a MAUI Location for map use.
 */
using Microsoft.Maui.Devices.Sensors;

namespace QuateRen.PelraNex.Mobile.PassengerApp.Entites
{
    public class DriverPosition
    {
        public double Latitude { get; }

        public double Longitude { get; }

        public double? Bearing { get; }

        public DriverPosition(double latitude, double longitude, double? bearing)
        {
            Latitude = latitude;
            Longitude = longitude;
            Bearing = bearing;
        }

        /// <summary>
        /// Bearing is dropped here; only latitude and longitude carry over.
        /// </summary>
        public Location ToPosition()
        {
            return new Location(Latitude, Longitude);
        }
    }
}
