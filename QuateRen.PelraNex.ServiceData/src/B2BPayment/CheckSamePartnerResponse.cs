/*
 * Response telling whether the compared asset ids share the same partner.
 */
using QuateRen.PelraNex.Common.CommunicationBase;

namespace QuateRen.PelraNex.ServiceData.DTOs.B2BPayment
{
    public class CheckSamePartnerResponse : ResponseBase
    {
        public bool AssetIDsHaveTheSamePartner { get; set; }
    }
}
