/*
 * Asks to mark a central message read, identified by RecipientId as in CentralMessageInfo.
 */
using QuateRen.PelraNex.Common.CommunicationBase;

namespace QuateRen.PelraNex.ServiceData.DTOs.Driver.CentralMessage
{
    public class SetCentralMessageReadRequest : RequestBase
    {
        public long RecipientId { get; set; }
    }
}
