/*
 * Returns the active TermAndConditionInfo and the next published one for the driver side. Either
 * may be null.
 */
using QuateRen.PelraNex.Common.CommunicationBase;

namespace QuateRen.PelraNex.ServiceData.DTOs.TermsAndConditions.Driver
{
    public class GetUnacceptedTermAndConditionResponse : ResponseBase
    {
        public TermAndConditionInfo Active { get; set; }
        public TermAndConditionInfo PublishedNext { get; set; }
    }
}
