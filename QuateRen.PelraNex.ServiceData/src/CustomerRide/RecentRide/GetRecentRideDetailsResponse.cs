/*
 * Full record of one past ride: addresses, timing, GPS travel path, driver, payment type and fare,
 * voucher, rating, shared-fee flag, billing data and travel totals.
 */
using QuateRen.PelraNex.Common.CommunicationBase;
using QuateRen.PelraNex.ServiceData.DTOs.Common;
using QuateRen.PelraNex.ServiceData.DTOs.CustomerBillingData;
using System;
using System.Collections.Generic;

namespace QuateRen.PelraNex.ServiceData.DTOs.CustomerRide.RecentRide
{
    public class GetRecentRideDetailsResponse : ResponseBase
    {
        public long RideId { get; set; }

        public string RideSerialNumber { get; set; }

        public Address AddressFrom { get; set; }

        public Address AddressTo { get; set; }

        /// <summary>
        /// Nullable, and unlike the destination and accept times its name carries no Utc suffix;
        /// this type does not fix its time zone.
        /// </summary>
        public DateTime? ArriveToPickupTime { get; set; }

        public DateTime? ArriveToDestinationTimeUtc { get; set; }

        /// <summary>
        /// Time-stamped coordinates, so the path order and timing travel with the points.
        /// </summary>
        public List<TimeStampedGpsCoord> TravelPath { get; set; }

        public DriverDetails Driver { get; set; }

        public DateTime AcceptTimeUtc { get; set; }

        public PaymentType PaymentType { get; set; }

        /// <summary>
        /// Fare is a double read together with Currency; no rounding happens here.
        /// </summary>
        public double Fare { get; set; }

        public string Currency { get; set; }

        public VoucherDetails Voucher { get; set; }

        public RideRating RideRating { get; set; }

        public Boolean IsRideFeeShared { get; set; }

        public BillingInformation BillingInformation { get; set; }

        /// <summary>
        /// Nullable, so null means no open lost luggage case is linked.
        /// </summary>
        public long? OpenLostLuggageId { get; set; }
        
        public Boolean HasExternalInvoice { get; set; }

        /// <summary>
        /// Distance in kilometres and time in minutes are both doubles, so fractional values such
        /// as 3.5 are allowed.
        /// </summary>
        public double TravelDistanceInKm { get; set; }

        public double TravelTimeInMinute { get; set; }
    }
}
