/*
 * Carries a driver id, coordinates, two integer distance values, an Index and the Urh string, each
 * set by the caller.
 */
using System;

namespace QuateRen.PelraNex.ServiceData.DTOs.Driver
{
    public class DriverSnapshot
    {
        public long DriverId { get; set; }
        public int DistanceInMeter { get; set; }
        public int DistanceInSecond { get; set; }
        public int Index { get; set; }
        public string Urh { get; set; }
        public double Latitude { get; set; }
        public double Longitude { get; set; }
    }
}
