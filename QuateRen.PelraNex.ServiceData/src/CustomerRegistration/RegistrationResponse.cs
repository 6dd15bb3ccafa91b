/*
 * Response returning the customer id as a non-nullable long.
 */
using QuateRen.PelraNex.Common.CommunicationBase;

namespace QuateRen.PelraNex.ServiceData.DTOs.CustomerRegistration
{
    public class RegistrationResponse : ResponseBase
    {
        public long CustomerId { set; get; }
    }
}
