/*
 * Request carrying only a promotion code string.
 */
using QuateRen.PelraNex.Common.CommunicationBase;

namespace QuateRen.PelraNex.ServiceData.DTOs.CustomerVoucher
{
    public class GenerateVoucherRequest : RequestBase
    {
        public string PromotionCode { get; set; }
    }
}
