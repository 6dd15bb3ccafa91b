/*
 * Payment details for a B2B ride. It holds the passenger phone, the partner, the payment asset and
 * its type, the chosen cost center, the available cost center names, a flag for custom names, the
 * division and the total sum.
 */
using System.Collections.Generic;
using QuateRen.PelraNex.ServiceData.DTOs.Common;

namespace QuateRen.PelraNex.ServiceData.DTOs.WorkList
{
    public class B2BPaymentData
    {
        public string PassengerPhoneNumber { get; set; }
        public string PartnerName { get; set; }
        public string B2BPaymentAsset { get; set; }
        public PaymentAssetType AssetType { get; set; }

        public string CostCenterName { get; set; }
        public List<string> AvailableCostCenterNames { get; set; }
        public bool CustomCostCenterNameEnabled { get; set; }
        public string DivisionName { get; set; }
        public double TotalSum { get; set; }
    }
}
