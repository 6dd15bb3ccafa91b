/*
 * Login result: an access token, a refresh token, and whether the customer is inactive.
 */
using QuateRen.PelraNex.Common.CommunicationBase;

namespace QuateRen.PelraNex.ServiceData.DTOs.ToGenerate.CustomerApplicationStartValidation
{
    public class LoginCustomerResponse : ResponseBase
    {
        public string AccessToken { get; set; }
        public string RefreshToken { get; set; }

        public bool IsCustomerInactive { get; set; }
    }
}
