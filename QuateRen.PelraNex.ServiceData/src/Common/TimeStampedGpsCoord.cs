/*
 * GPSCoord with a recording time, built empty, by copying the two values of another coordinate, or
 * from two doubles plus a time.
 */
using System;

namespace QuateRen.PelraNex.ServiceData.DTOs.Common
{
    public class TimeStampedGpsCoord : GPSCoord
    {
        public TimeStampedGpsCoord()
            : base()
        {
        }

        public TimeStampedGpsCoord(GPSCoord gpsCoord, DateTime recordTimeUtc)
        {
            // A null source throws before any value is copied.
            if (gpsCoord == null)
                throw new ArgumentNullException(nameof(gpsCoord));
            this.Latitude = gpsCoord.Latitude;
            this.Longitude = gpsCoord.Longitude;
            this.RecordTimeUtc = recordTimeUtc;
        }

        public TimeStampedGpsCoord(double longitude, double latitude, DateTime recordTimeUtc)
            : base(longitude, latitude)
        {
            this.RecordTimeUtc = recordTimeUtc;
        }

        /// <summary>
        /// Stored as passed in; no constructor converts it to UTC.
        /// </summary>
        public DateTime RecordTimeUtc { get; set; }
    }
}
