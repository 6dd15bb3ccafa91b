/*
 * Request carrying a code string alongside a customer id and a phone identity string.
 */
using QuateRen.PelraNex.Common.CommunicationBase;

namespace QuateRen.PelraNex.ServiceData.DTOs.CustomerRegistration
{
    public class ValidateRegistrationCodeRequest : RequestBase
    {
        public string Code { get; set; }
        public long CustomerId { get; set; }

        public string PhoneIdentity { get; set; }
    }
}
