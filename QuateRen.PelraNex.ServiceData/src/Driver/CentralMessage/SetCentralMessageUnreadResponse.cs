/*
 * Reply to the mark-unread request; carries only what ResponseBase defines.
 */
using QuateRen.PelraNex.Common.CommunicationBase;

namespace QuateRen.PelraNex.ServiceData.DTOs.Driver.CentralMessage
{
    public class SetCentralMessageUnreadResponse : ResponseBase
    {
    }
}
