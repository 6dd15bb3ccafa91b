/*
 * Pending-ride entry adding a UTC initiation time, a total fare and a partner list with each
 * partner's reaction.
 */
using System;
using System.Collections.Generic;

namespace QuateRen.PelraNex.ServiceData.DTOs.CustomerRide.PendingRide
{
    public class AwaitedRideShare : PendingRideBase
    {
        public DateTime InitiationTimeUtc { get; set; }
        public double TotalRideFare { get; set; }
        public List<RideSharePartner> Partners { get; set; }
    }
}
