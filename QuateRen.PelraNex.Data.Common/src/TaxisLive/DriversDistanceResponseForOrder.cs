/*
 * Describes one driver's distance to an order, in whole seconds and whole meters, along with the
 * driver's live state, an optional last accept time, an optional rating and ability ids.
 */
using QuateRen.PelraNex.Data.Common.DriverLiveState;
using System;
using System.Collections.Generic;

namespace QuateRen.PelraNex.Data.Common.TaxisLive
{
    public class DriversDistanceResponseForOrder
    {
        public int Index { get; set; }
        public int DistanceInSecond { get; set; }
        public int DistanceInMeter { get; set; }
        /// <summary>
        /// The property has the same name as its namespace and its enum, so the type must be
        /// written as DriverLiveState.DriverLiveState.
        /// </summary>
        public DriverLiveState.DriverLiveState DriverLiveState { get; set; }
        public DateTime? LastRideAcceptTime { get; set; }
        public double? DriverRating { get; set; }
        public List<long> AbilityList { get; set; }
    }
}
