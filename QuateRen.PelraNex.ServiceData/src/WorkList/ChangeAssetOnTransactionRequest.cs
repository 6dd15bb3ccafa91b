/*
 * Request that sets a new payment asset and asset type on the work-list entry with the given id.
 */
using QuateRen.PelraNex.ServiceData.DTOs.Common;

namespace QuateRen.PelraNex.ServiceData.DTOs.WorkList
{
    public class ChangeAssetOnTransactionRequest
    {
        public long WorkListId { get; set; }
        public string B2BPaymentAsset { get; set; }
        public PaymentAssetType AssetType { get; set; }
    }
}
