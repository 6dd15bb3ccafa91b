/*
 * Request to move a ride from cash to B2B payment, naming the asset by id and CustomerAssetType
 * plus a cost center.
 */
using QuateRen.PelraNex.Common.CommunicationBase;

namespace QuateRen.PelraNex.ServiceData.DTOs.B2BPayment
{
    public class ChangeCashPaymentToB2BRequest : RequestBase
    {
        public long RideId { get; set; }

        public string AssetId { get; set; }

        public CustomerAssetType AssetType { get; set; }

        public string CostCenterName { get; set; }
    }
}
