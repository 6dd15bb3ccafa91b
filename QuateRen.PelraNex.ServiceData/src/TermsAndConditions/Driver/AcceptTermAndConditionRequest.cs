/*
 * Has the same members as the customer accept request, in the Driver namespace: terms id and
 * acceptance time.
 */
using QuateRen.PelraNex.Common.CommunicationBase;
using System;

namespace QuateRen.PelraNex.ServiceData.DTOs.TermsAndConditions.Driver
{
    public class AcceptTermAndConditionRequest : RequestBase
    {
        public long TermAndConditionId { get; set; }
        public DateTime AcceptTime { get; set; }
    }
}
