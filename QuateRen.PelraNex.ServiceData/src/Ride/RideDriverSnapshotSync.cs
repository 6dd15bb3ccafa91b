/*
 * Groups the driver snapshots recorded for one ride with the ride id, an optional dispatcher id
 * and the ride publishing time.
 */
using QuateRen.PelraNex.ServiceData.DTOs.Driver;
using System;
using System.Collections.Generic;

namespace QuateRen.PelraNex.ServiceData.DTOs.Ride
{
    public class RideDriverSnapshotSync
    {
        public long RideId { get; set; }
        public int? DispatcherId { get; set; }
        public DateTime RidePublishingTime { get; set; }
        public List<DriverSnapshot> Drivers { get; set; }
    }
}
