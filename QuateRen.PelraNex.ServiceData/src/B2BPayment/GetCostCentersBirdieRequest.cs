/*
 * Request for the cost centers of an asset given by id and PaymentAssetType, with a phone number
 * and a nullable ride id.
 */
using QuateRen.PelraNex.Common.CommunicationBase;

namespace QuateRen.PelraNex.ServiceData.DTOs.B2BPayment
{
    public class GetCostCentersBirdieRequest : RequestBase
    {
        public string AssetId { get; set; }

        public string PhoneNumber { get; set; }

        public long? RideId { get; set; }

        public Common.PaymentAssetType AssetType { get; set; }
    }
}
