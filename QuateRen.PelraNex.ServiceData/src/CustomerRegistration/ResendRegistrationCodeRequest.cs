/*
 * Request naming a customer id and a phone id string, added to RequestBase.
 */
using QuateRen.PelraNex.Common.CommunicationBase;

namespace QuateRen.PelraNex.ServiceData.DTOs.CustomerRegistration
{
    public class ResendRegistrationCodeRequest : RequestBase
    {
        public long CustomerId { set; get; }
        public string PhoneId {set;get; }        
    }
}
