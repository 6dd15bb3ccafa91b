/*
 * Asks to mark a central message unread, identified by RecipientId as in CentralMessageInfo.
 */
using QuateRen.PelraNex.Common.CommunicationBase;

namespace QuateRen.PelraNex.ServiceData.DTOs.Driver.CentralMessage
{
    public class SetCentralMessageUnreadRequest : RequestBase
    {
        public long RecipientId { get; set; }
    }
}
