/*
 * Data contract returning one offer: success flag, a price range from EstimatedPriceLower to
 * EstimatedPriceHigher in Currency, time in seconds and distance in meters, route duration, price
 * estimate date, offer expiry and an optional failure reason.
 */
using QuateRen.PelraNex.ServiceData.DTOs.RideTransfer6x6.Enums;
using System;
using System.Runtime.Serialization;

namespace QuateRen.PelraNex.ServiceData.DTOs.RideTransfer6x6
{
    [DataContract]
    public class GetSingleOfferResponse
    {
        [DataMember]
        public bool IsSuccessful { get; set; }

        [DataMember]
        public double EstimatedPriceLower { get; set; }

        [DataMember]
        public double EstimatedPriceHigher { get; set; }

        [DataMember]
        public int EstimatedTimeInSec { get; set; }

        [DataMember]
        public int DistanceInMeter { get; set; }

        [DataMember]
        public DateTime EstimatedPriceDate { get; set; }

        [DataMember]
        public DateTime ExpiresOfferDateTime { get; set; }

        [DataMember]
        public string Currency { get; set; }

        /// <summary>
        /// Nullable, so the failure reason can be left out of the response.
        /// </summary>
        [DataMember]
        public RideOrderFailedReason? FailedReason { get; set; }

        [DataMember]
        public int EstimatedRouteDuration { get; set; }
    }
}
