/*
 * Snapshot of a ride order at CreationDate: pickup coordinates, ride brand, demands and whether a
 * nearest driver was found.
 */
using System;

namespace QuateRen.PelraNex.ServiceData.DTOs.Ride
{
    public class RideOrderSnapshotInfo
    {
        public long Id { get; set; }

        public DateTime CreationDate { get; set; }

        public long RideId { get; set; }

        public double PickupAddressGPSLatitude { get; set; }

        public double PickupAddressGPSLongitude { get; set; }

        public bool IsNearestDriverFound { get; set; }

        public long RideBrandId { get; set; }

        /// <summary>
        /// RideDemandIds and RideDemands hold the demands as plain strings, not as lists.
        /// </summary>
        public string RideDemandIds { get; set; }

        public string RideDemands { get; set; }
    }
}
