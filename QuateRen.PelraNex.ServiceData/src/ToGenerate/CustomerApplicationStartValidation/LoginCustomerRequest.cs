/*
 * Customer login request with user name and password, a phone id, Firebase and APNs push tokens,
 * and a platform info string.
 */
using QuateRen.PelraNex.Common.CommunicationBase;

namespace QuateRen.PelraNex.ServiceData.DTOs.ToGenerate.CustomerApplicationStartValidation
{
    public class LoginCustomerRequest : RequestBase
    {
        public string UserName { get; set; }
        public string Password { get; set; }
        public string PhoneId { get; set; }
        public string FirebaseToken { get; set; }
        public string PlatformInfo { get; set; }
        public string ApnsToken { get; set; }
    }
}
