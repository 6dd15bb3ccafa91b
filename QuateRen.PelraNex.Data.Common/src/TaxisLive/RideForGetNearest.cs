/*
 * Input for a nearest-driver lookup: pickup latitude and longitude, brand and service area ids,
 * plus an optional ride id, an optional creation date and an optional driver count.
 */
using System;

namespace QuateRen.PelraNex.Data.Common.TaxisLive
{
    public class RideForGetNearest
    {

        public double LatitudeFrom { get; set; }
        public double LongitudeFrom { get; set; }
        public long RideBrandId { get; set; }
        public long? RideId { get; set; }
        public long ActualServiceAreaId { get; set; }
        public DateTime? RideCreationDate { get; set; }
        public int? DriverCountWhoAlreadyGotThisRide { get; set; }
    }
}
