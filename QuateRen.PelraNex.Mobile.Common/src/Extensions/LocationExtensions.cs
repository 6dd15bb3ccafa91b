/*
 * Copies a Location into a new Location that carries only its latitude and longitude. A null
 * location throws ArgumentNullException.
 */
using Microsoft.Maui.Devices.Sensors;
using System;

namespace QuateRen.PelraNex.Mobile.Common.Extensions
{
    public static class LocationExtensions
    {
        public static Location ToPosition(this Location location)
        {
            if (location == null)
                throw new ArgumentNullException(nameof(location));

            return new Location(location.Latitude, location.Longitude);
        }
    }
}
