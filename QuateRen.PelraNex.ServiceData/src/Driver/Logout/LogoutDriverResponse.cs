/*
 * Reply to the logout request; carries only what ResponseBase defines.
 */
using QuateRen.PelraNex.Common.CommunicationBase;

namespace QuateRen.PelraNex.ServiceData.DTOs.Driver.Logout
{
    public class LogoutDriverResponse : ResponseBase
    {
    }
}
