/*
 * Pending-ride entry with ride serial number, driver, UTC deletion time and new fare.
 */
using QuateRen.PelraNex.ServiceData.DTOs.Common;
using System;

namespace QuateRen.PelraNex.ServiceData.DTOs.CustomerRide.PendingRide
{
    public class DeletedRideFareModification : PendingRideBase
    {
        public string RideSerialNumber { get; set; }
        /// <summary>
        /// Nullable, so an unset arrival time stays null instead of DateTime.MinValue.
        /// </summary>
        public DateTime? FromAddressArrivalTime { get; set; }
        public DateTime? ToAddressArrivalTime { get; set; }
        public DriverDetails Driver { get; set; }
        public DateTime DeletionTimeUtc { get; set; }
        public double NewFare { set; get; }
    }
}
