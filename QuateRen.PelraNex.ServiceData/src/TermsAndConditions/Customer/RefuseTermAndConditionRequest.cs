/*
 * Request naming only the terms-and-conditions id being refused.
 */
using QuateRen.PelraNex.Common.CommunicationBase;

namespace QuateRen.PelraNex.ServiceData.DTOs.TermsAndConditions.Customer
{
    public class RefuseTermAndConditionRequest : RequestBase
    {
        public long TermAndConditionId { get; set; }
    }
}
