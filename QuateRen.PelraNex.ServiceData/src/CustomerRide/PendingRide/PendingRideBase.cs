/*
 * Abstract base for the pending-ride entries: ride id, accept and arrival times, from and to
 * addresses, and a currency string.
 */
using QuateRen.PelraNex.ServiceData.DTOs.Common;
using System;

namespace QuateRen.PelraNex.ServiceData.DTOs.CustomerRide.PendingRide
{
    public abstract class PendingRideBase
    {
        public long RideId { set; get; }
        public DateTime RideAcceptTime { get; set; }
        /// <summary>
        /// Non-nullable, so an unset arrival time reads DateTime.MinValue.
        /// </summary>
        public DateTime FromAddressArrivalTime { get; set; }
        public DateTime ToAddressArrivalTime { get; set; }
        public Address FromAddress { get; set; }
        public Address ToAddress { get; set; }
        public string Currency { set; get; }
    }
}
