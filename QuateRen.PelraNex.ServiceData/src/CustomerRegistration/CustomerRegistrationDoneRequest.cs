/*
 * Request wrapping a CustomerRegistration record together with a phone identity string.
 */
using QuateRen.PelraNex.Common.CommunicationBase;

namespace QuateRen.PelraNex.ServiceData.DTOs.CustomerRegistration
{
    public class CustomerRegistrationDoneRequest : RequestBase
    {
        public CustomerRegistration CustomerData { get; set; }
        public string PhoneIdentity { get; set; }


    }
}
