/*
 * Carries email and password credentials plus device identifiers: a phone id, Firebase and APNs
 * push tokens, and a platform description string.
 */
using QuateRen.PelraNex.Common.CommunicationBase;

namespace QuateRen.PelraNex.ServiceData.DTOs.Driver
{
    public class LoginDriverRequest : RequestBase
    {
        public string Email { get; set; }
        public string Password { get; set; }
        public string PhoneId { get; set; }
        public string FirebaseToken { get; set; }
        public string PlatformInfo { get; set; }
        public string ApnsToken { get; set; }
    }
}
