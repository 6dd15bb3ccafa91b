/*
 * Request carrying a refresh token in exchange for login tokens.
 */
using QuateRen.PelraNex.Common.CommunicationBase;

namespace QuateRen.PelraNex.ServiceData.DTOs.Common
{
    public class RefreshLoginRequest : RequestBase
    {
        public string RefreshToken { get; set; }
    }
}
