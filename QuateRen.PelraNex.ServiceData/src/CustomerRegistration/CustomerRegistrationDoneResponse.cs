/*
 * Response whose only addition is a nullable RegistrationBlockingErrorCode; null means no code was
 * set.
 */
using QuateRen.PelraNex.Common.CommunicationBase;
using QuateRen.PelraNex.ServiceData.DTOs;

namespace QuateRen.PelraNex.ServiceData.DTOs.CustomerRegistration
{
    public class CustomerRegistrationDoneResponse : ResponseBase
    {
        public RegistrationBlockingErrorCode? RegistrationBlockingErrorCode { get; set; }
    }
}
