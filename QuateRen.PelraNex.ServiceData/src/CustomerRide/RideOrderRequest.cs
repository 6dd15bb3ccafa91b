/*
 * Ride order request whose fields match CreatePreOrderRequest except that there is no scheduled
 * time.
 */
using QuateRen.PelraNex.Common.CommunicationBase;
using QuateRen.PelraNex.ServiceData.DTOs.B2BPayment;
using QuateRen.PelraNex.ServiceData.DTOs.Common;
using System;
using System.Collections.Generic;

namespace QuateRen.PelraNex.ServiceData.DTOs.CustomerRide
{
    public class RideOrderRequest : RequestBase
    {
        public Address AddressFrom { get; set; }

        public Address AddressTo { get; set; }

        public PaymentType PaymentMethod { get; set; }

        public string Comment { get; set; }

        /// <summary>
        /// Estimated price, time in seconds and distance in meters come from an earlier estimate
        /// stamped by LastEstimationTime.
        /// </summary>
        public double EstimatedPriceLower { get; set; }

        public int EstimatedTimeInSec { get; set; }

        public int DistanceInMeter { get; set; }

        public DateTime LastEstimationTime { get; set; }

        public long? SimplePayRegistrationId { get; set; }

        /// <summary>
        /// A list of ability identifiers despite the singular name.
        /// </summary>
        public List<long> AbilityId { get; set; }

        public long? VoucherId { get; set; }

        /// <summary>
        /// Optional point of interest identifiers for each end; null means none was given.
        /// </summary>
        public long? FromPOIId { get; set; }

        public long? ToPOIId { get; set; }

        public string AssetId { get; set; }

        public string CostCenterName { get; set; }

        /// <summary>
        /// Nullable, so the asset type may be left unset.
        /// </summary>
        public CustomerAssetType? AssetType { get; set; }
    }
}
