/*
 * Summary row for a recent ride: ids, from and to addresses, UTC travel time, payment type, fare
 * with currency, and three status flags.
 */
using QuateRen.PelraNex.ServiceData.DTOs.Common;
using System;

namespace QuateRen.PelraNex.ServiceData.DTOs.CustomerRide.RecentRide
{
    public class RecentRideBasicDetails
    {
        public long RideId { set; get; }
        public string RideSerialNumber { set; get; }
        public Address AddressFrom { set; get; }
        public DateTime TimeOfTravelUtc { set; get; }

        public PaymentType PaymentType { set; get; }
        public double Fare { set; get; }
        public string Currency { set; get; }

        /// <summary>
        /// The three flags are independent booleans, so any combination can be set.
        /// </summary>
        public bool HasDebit { set; get; }
        public bool HasOpenLostLuggage { set; get; }
        public bool HasExternalInvoice { set; get; }
        public Address AddressTo { set; get; }
    }
}
