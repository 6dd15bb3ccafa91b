/*
 * Pin code check result, holding only whether the code was valid.
 */
using QuateRen.PelraNex.Common.CommunicationBase;

namespace QuateRen.PelraNex.ServiceData.DTOs.B2BPayment
{
    public class ValidatePinCodeResponse : ResponseBase
    {
        public bool IsValid { get; set; }
    }
}
