/*
 * Latitude and longitude pair built from two doubles, from a comma-separated string, or left at 0
 * and 0 by the empty constructor.
 */
using System;
using System.Globalization;

namespace QuateRen.PelraNex.ServiceData.DTOs.Common
{
    public class GPSCoord
    {
        public GPSCoord(double latitude, double longitude)
        {
            this.Latitude = latitude;
            this.Longitude = longitude;
        }

        public GPSCoord(string coord)
        {
            if (coord == null)
                throw new ArgumentNullException(nameof(coord));
            // Whitespace-only input also throws ArgumentNullException here, not ArgumentException.
            if (string.IsNullOrWhiteSpace(coord))
                throw new ArgumentNullException(nameof(coord), "A megadott pozíció nem lehet üres vagy csak white-space karakterekte tartalmazó string.");
            // Parsing uses the invariant culture, so "47.5,19.1" gives latitude 47.5 and longitude
            // 19.1; parts after the second are ignored, input without a comma throws
            // IndexOutOfRangeException, and a non-numeric part throws FormatException.
            var f = coord.Split(',');
            this.Latitude = double.Parse(f[0], CultureInfo.InvariantCulture);
            this.Longitude = double.Parse(f[1], CultureInfo.InvariantCulture);

        }


        public GPSCoord()
        {
        }

        public double Latitude { get; set; }

        public double Longitude { get; set; }
    }
}
