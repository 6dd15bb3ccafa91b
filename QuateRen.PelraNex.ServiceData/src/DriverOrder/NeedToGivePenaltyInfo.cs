/*
 * Gathers the inputs for a refusal-penalty decision: driver and pickup coordinates, the driver's
 * TaxisLive record, area and brand ids, pickup estimate, refuse time, ride and driver ids, the
 * optional customer id, distances, and the PenaltySetInfo to apply.
 */
using QuateRen.PelraNex.Data.Common.TaxisLive;
using QuateRen.PelraNex.ServiceData.DTOs.Tariff;
using System;

namespace QuateRen.PelraNex.ServiceData.DTOs.DriverOrder
{
    public class NeedToGivePenaltyInfo
    {
        public double DriverLatitude { get; set; }
        public double DriverLongitude { get; set; }
        public TaxisLive DriverLive { get; set; }
        public double AddressFromLatitude { get; set; }
        public double AddressFromLongitude { get; set; }

        public long ServiceAreaId { get; set; }

        public long TaxiBrandId { get; set; }

        public int? EstimatedPickupDurationInSeconds { get; set; }

        public DateTime RefuseTime { get; set; }

        public long? CustomerId { get; set; }

        public long RideId { get; set; }

        public long DriverId { get; set; }

        /// <summary>
        /// Both distance fields are int, so they hold whole meters and whole seconds.
        /// </summary>
        public int DistanceInMeter { get; set; }

        public int DistanceInSecond { get; set; }

        public int? DispoId { get; set; }

        public PenaltySetInfo PenaltyToApply { get; set; }
    }
}
