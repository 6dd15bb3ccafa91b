/*
 * Extends the offer response with an estimated price difference, a peripheral flag, a brand
 * configuration map, service area ids and addresses for both ends, an unpaid-ride flag, an offered
 * voucher and an estimated-sum result.
 */
using QuateRen.PelraNex.ServiceData.DTOs.Common;
using QuateRen.PelraNex.ServiceData.DTOs.CustomerAfterLoginStartData;
using QuateRen.PelraNex.ServiceData.DTOs.EstimatedSum;
using System.Collections.Generic;

namespace QuateRen.PelraNex.ServiceData.DTOs.CustomerRideOrderQuotations
{
    public class CustomerRideSingleOrderOfferResponse : CustomerRideOrderOfferResponse
    {
        public double EstimatedPriceDifferent { get; set; }
        public bool IsPeripheral { get; set; }
        /// <summary>
        /// Maps long keys to int values; null unless assigned.
        /// </summary>
        public Dictionary<long, int> BrandConfigurationsDictionary { set; get; }
        /// <summary>
        /// Nullable service area ids; null when an end has none set.
        /// </summary>
        public long? AddressFromServiceArea { get; set; }
        public long? AddressToServiceArea { get; set; }
        public Address AddressFrom { get; set; }       
        public Address AddressTo { get; set; }        
        public bool HasUnpaidRide { get; set; }
        public VoucherInfo OfferedVoucher { get; set; }
        public CalculateEstimatedSum EstimatedSumResponse { get; set; }
    }
}
