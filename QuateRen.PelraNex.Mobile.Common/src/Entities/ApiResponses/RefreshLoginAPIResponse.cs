/*
 * Login refresh response that carries a new access token and a new refresh token.
 */
namespace QuateRen.PelraNex.Mobile.Common.Entities.ApiResponses
{
    public class RefreshLoginAPIResponse : ApiResponseBase
    {
        public string AccessToken { get; set; }
        public string RefreshToken { get; set; }
    }
}
