/*
 * Copies a Location into a new Location that holds only its latitude and longitude. There is no
 * null check, so a null position throws NullReferenceException.
 */
using Microsoft.Maui.Devices.Sensors;
using Location = Microsoft.Maui.Devices.Sensors.Location;



namespace QuateRen.PelraNex.Mobile.Common.Extensions
{
    public static class PositionExtensions
    {
        public static Location ToLocation(this Location position)
        {
            return new Location(position.Latitude, position.Longitude);
        }
    }
}
