/*
 * Asks to mark a central message deleted, identified by RecipientId as in CentralMessageInfo.
 */
using QuateRen.PelraNex.Common.CommunicationBase;

namespace QuateRen.PelraNex.ServiceData.DTOs.Driver.CentralMessage
{
    public class SetCentralMessageDeletedRequest : RequestBase
    {
        public long RecipientId { get; set; }
    }
}
