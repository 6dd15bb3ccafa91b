/*
 * Converts a GPSCoord DTO into a MAUI Location that holds only its latitude and longitude. A null
 * coordinate throws ArgumentNullException.
 */
using QuateRen.PelraNex.ServiceData.DTOs.Common;
using System;
using Location = Microsoft.Maui.Devices.Sensors.Location;


namespace QuateRen.PelraNex.Mobile.Common.Extensions
{
	public static class GPSCoordExtensions
	{
		public static Location ToPosition(this GPSCoord gps)
		{
			if (gps == null)
				throw new ArgumentNullException(nameof(gps));

			return new Location(gps.Latitude, gps.Longitude);
		}
	}
}
