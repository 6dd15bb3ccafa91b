/*
 * One Taxipay asset of a customer: its id, partner name and CustomerAssetType.
 */
namespace QuateRen.PelraNex.ServiceData.DTOs.B2BPayment
{
    public class CustomerTaxipay
    {
        public string AssetId { get; set; }

        public string PartnerName { get; set; }

        public CustomerAssetType AssetType { get; set; }
    }
}
