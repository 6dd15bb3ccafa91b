/*
 * Refresh result holding an access token and a refresh token.
 */
using QuateRen.PelraNex.Common.CommunicationBase;

namespace QuateRen.PelraNex.ServiceData.DTOs.Common
{
    public class RefreshLoginResponse : ResponseBase
    {
        public string AccessToken { get; set; }

        public string RefreshToken { get; set; }
    }
}
