/*
 * Ride path data: taxi brand, boarding and arrival times, driver email and an optional service
 * area point whose latitude and longitude are both nullable.
 */
using System;

namespace QuateRen.PelraNex.ServiceData.DTOs.Ride
{
    public class RidePathData
    {
        public long TaxiBrandId { get; set; }

        public DateTime BoardTime { get; set; }

        public DateTime ArriveToDestinationTime { get; set; }

        public string DriverEmailAddress { get; set; }

        public double? ServiceAreaLatitude { get; set; }

        public double? ServiceAreaLongitude { get; set; }
    }
}
