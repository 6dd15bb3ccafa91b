/*
 * Reply to the VoIP call report; carries only what ResponseBase defines.
 */
using QuateRen.PelraNex.Common.CommunicationBase;

namespace QuateRen.PelraNex.ServiceData.DTOs.Driver
{
    public class VoipCallFromDriverResponse : ResponseBase
    {
    }
}
