/*
 * Response reporting whether the customer already exists, plus a user name and a masked email
 * address string.
 */
using QuateRen.PelraNex.Common.CommunicationBase;

namespace QuateRen.PelraNex.ServiceData.DTOs.CustomerRegistration
{
    public class ValidateRegistrationCodeResponse : ResponseBase
    {
        public bool IsExistingCustomer { set; get; }
        public string UserName { set; get; }
        public string MaskedEmailAddress { set; get; }
    }
}
