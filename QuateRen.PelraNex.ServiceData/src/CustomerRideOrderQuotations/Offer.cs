/*
 * One ride offer: lower and upper price estimates, estimated time in seconds, distance in meters,
 * estimate date, currency, a nullable ability id, a voucher, availability and route duration.
 */
using QuateRen.PelraNex.ServiceData.DTOs.CustomerAfterLoginStartData;
using System;

namespace QuateRen.PelraNex.ServiceData.DTOs.CustomerRideOrderQuotations
{
    public class Offer
    {
        public double EstimatedPriceLower { get; set; }
        public double EstimatedPriceHigher { get; set; }
        public int EstimatedTimeInSec { get; set; }
        public int DistanceInMeter { get; set; }
        public DateTime EstimatedPriceDate { get; set; }
        public string Currency { get; set; }
        public long? DriverAbilityId { get; set; }
        public VoucherInfo Voucher { get; set; }
        public bool IsAvailable { get; set; }
        /// <summary>
        /// No unit appears in this name, unlike EstimatedTimeInSec.
        /// </summary>
        public int EstimatedRouteDuration { get; set; }
    }
}
