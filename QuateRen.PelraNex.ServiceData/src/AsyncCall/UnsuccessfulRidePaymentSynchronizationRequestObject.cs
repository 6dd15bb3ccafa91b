/*
 * Serializable record of an unsuccessful ride payment: the time, ride id, payment type, asset id
 * and cost center name. Its asset type is nullable and may be absent.
 */
using QuateRen.PelraNex.ServiceData.DTOs.Common;
using System;

namespace QuateRen.PelraNex.ServiceData.DTOs.AsyncCall
{
    [Serializable]
    public class UnsuccessfulRidePaymentSynchronizationRequestObject
    {
        public DateTime UnsuccessfulPaymentTime { get; set; }
        public long RideId { get; set; }
        public PaymentType PaymentType { get; set; }
        public string AssetId { get; set; }
        public PaymentAssetType? AssetType { get; set; }
        public string CostCenterName { get; set; }
    }
}
