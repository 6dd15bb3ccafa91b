/*
 * Request to pay a ride with a Taxipay asset, giving asset id and type, amount, cost center, phone
 * number, a culture name and a nullable dispatcher id.
 */
using QuateRen.PelraNex.Common.CommunicationBase;

namespace QuateRen.PelraNex.ServiceData.DTOs.B2BPayment
{
    public class PayWithTaxiPayRequest : RequestBase
    {   
        public string PaymentAssetId { get; set; }

        public double Amount { get; set; }

        public string CostCenterName { get; set; }

        public string PhoneNumber { get; set; }

        public long RideId { get; set; }

        public int? DispatcherId { get; set; }

        public DTOs.Common.PaymentAssetType AssetType { get; set; }

        public string CultureName { get; set; }

    }
}
