/*
 * Request for a ride at a given time: pickup and drop-off addresses, payment choice, and an
 * earlier price, time and distance estimate, with optional card, voucher, point of interest and
 * asset data.
 */
using QuateRen.PelraNex.Common.CommunicationBase;
using QuateRen.PelraNex.ServiceData.DTOs.B2BPayment;
using QuateRen.PelraNex.ServiceData.DTOs.Common;
using System;
using System.Collections.Generic;

namespace QuateRen.PelraNex.ServiceData.DTOs.CustomerRide
{
    public class CreatePreOrderRequest : RequestBase
    {
        public DateTime PreOrderTime { get; set; }

        public Address AddressFrom { get; set; }

        public Address AddressTo { get; set; }

        public PaymentType PaymentMethod { get; set; }

        public string Comment { get; set; }

        /// <summary>
        /// Only a lower price bound is carried; there is no upper bound field.
        /// </summary>
        public double EstimatedPriceLower { get; set; }

        public int EstimatedTimeInSec { get; set; }

        public int DistanceInMeter { get; set; }

        /// <summary>
        /// Marks when the price, time and distance estimate above was taken.
        /// </summary>
        public DateTime LastEstimationTime { get; set; }

        /// <summary>
        /// Nullable, so null means no SimplePay registration was given.
        /// </summary>
        public long? SimplePayRegistrationId { get; set; }

        /// <summary>
        /// Despite the singular name, this holds a list of ability identifiers.
        /// </summary>
        public List<long> AbilityId { get; set; }

        public long? VoucherId { get; set; }

        public long? FromPOIId { get; set; }

        public long? ToPOIId { get; set; }

        public string AssetId { get; set; }

        public string CostCenterName { get; set; }

        public CustomerAssetType? AssetType { get; set; }
    }
}
