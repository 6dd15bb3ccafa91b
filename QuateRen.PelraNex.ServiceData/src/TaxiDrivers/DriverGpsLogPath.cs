/*
 * Describes one stretch of a driver's movement from a start to an end coordinate, each with its
 * sender timestamp, plus speed, bearing, live state and a map flag.
 */
using QuateRen.PelraNex.Data.Common.DriverLiveState;
using System;

namespace QuateRen.PelraNex.ServiceData.DTOs.TaxiDrivers
{
    public class DriverGpsLogPath
    {
        public long CreatedBy { get; set; }
        public DateTime CreationDate { get; set; }
        public long DriverId { get; set; }
        public double StartLatitude { get; set; }
        public double StartLongitude { get; set; }
        public double EndLatitude { get; set; }
        public double EndLongitude { get; set; }
        public DateTime StartSenderTimestamp { get; set; }
        public DateTime EndSenderTimestamp { get; set; }
        public double Speed { get; set; }
        public double Bearing { get; set; }
        /// <summary>
        /// ShowOnMap is a plain stored flag; nothing here derives it from Speed or the timestamps.
        /// </summary>
        public bool ShowOnMap { get; set; }
        public DriverLiveState DriverLiveState { get; set; }
    }
}
