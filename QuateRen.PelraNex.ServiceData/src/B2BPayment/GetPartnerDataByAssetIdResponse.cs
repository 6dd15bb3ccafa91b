/*
 * Response naming the partner and its division found for an asset id.
 */
using QuateRen.PelraNex.Common.CommunicationBase;

namespace QuateRen.PelraNex.ServiceData.DTOs.B2BPayment
{
    public class GetPartnerDataByAssetIdResponse : ResponseBase
    {
        public string DivisionName { get; set; }
        public string PartnerName { get; set; }
    }
}
