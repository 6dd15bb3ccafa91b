/*
 * Returns the central messages as a list of CentralMessageInfo items on top of ResponseBase.
 */
using System.Collections.Generic;
using QuateRen.PelraNex.Common.CommunicationBase;

namespace QuateRen.PelraNex.ServiceData.DTOs.Driver.CentralMessage
{
    public class GetCentralMessagesResponse : ResponseBase
    {
        public List<CentralMessageInfo> Messages { get; set; }
    }
}
