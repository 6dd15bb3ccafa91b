/*
 * Serializable record pairing a ride payment's actual Amount with an estimated range given by a
 * higher and a lower bound, along with payment time, payment type, asset and cost center.
 */
using System;
using QuateRen.PelraNex.ServiceData.DTOs.Common;

namespace QuateRen.PelraNex.ServiceData.DTOs.AsyncCall
{
    [Serializable]
    public class AmountDiffersFromEstimatedHistoryRequestObject
    {
        public DateTime PaymentTime { get; set; }

        public long RideId { get; set; }

        public PaymentType PaymentType { get; set; }

        public string AssetId { get; set; }

        /// <summary>
        /// Nullable, unlike PaymentType, so a record can leave the asset type unset.
        /// </summary>
        public PaymentAssetType? AssetType { get; set; }

        public string CostCenterName { get; set; }

        public double EstimatedAmountHigher { get; set; }

        public double EstimatedAmountLower { get; set; }

        public double Amount { get; set; }
    }
}
