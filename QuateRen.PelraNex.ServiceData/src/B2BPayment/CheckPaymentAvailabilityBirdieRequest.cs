/*
 * Request to check payment availability for an asset id and PaymentAssetType, an amount, a cost
 * center and a phone number; the ride and dispatcher ids are nullable and may be omitted.
 */
using QuateRen.PelraNex.Common.CommunicationBase;

namespace QuateRen.PelraNex.ServiceData.DTOs.B2BPayment
{
    public class CheckPaymentAvailabilityBirdieRequest : RequestBase
    {
        public string PaymentAssetId { get; set; }

        public double Amount { get; set; }

        public string CostCenterName { get; set; }

        public string PhoneNumber { get; set; }

        public Common.PaymentAssetType AssetType { get; set; }

        public long? RideId { get; set; }

        public int? DispatcherId { get; set; }
    }
}
