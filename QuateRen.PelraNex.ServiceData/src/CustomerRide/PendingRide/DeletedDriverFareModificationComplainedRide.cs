/*
 * Pending-ride entry with driver details, a UTC deletion time and the new fare with its currency
 * string.
 */
using System;

namespace QuateRen.PelraNex.ServiceData.DTOs.CustomerRide.PendingRide
{
    public class DeletedDriverFareModificationComplainedRide : PendingRideBase
    {
        public DriverDetails Driver { get; set; }
        public DateTime DeletionTimeUtc { get; set; }
        public double NewFare { set; get; }
        public string Currency { set; get; }
    }
}
