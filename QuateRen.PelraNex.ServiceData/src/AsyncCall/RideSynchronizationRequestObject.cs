/*
 * Serializable ride synchronization input. It carries the ride to sync, a snapshot flag, and
 * driver snapshot data that stays null unless set.
 */
using QuateRen.PelraNex.ServiceData.DTOs.DriverOrder;
using QuateRen.PelraNex.ServiceData.DTOs.Ride;
using System;

namespace QuateRen.PelraNex.ServiceData.DTOs.AsyncCall
{
    [Serializable]
    public class RideSynchronizationRequestObject
    {
        /// <summary>
        /// RideForSync class instance.
        /// </summary>
        public RideForSync RideForSync { get; set; }

        public bool IsSnapshotSync { get; set; }

        public RideDriverSnapshotSync DriverSnapshotData { get; set; }
    }
}
