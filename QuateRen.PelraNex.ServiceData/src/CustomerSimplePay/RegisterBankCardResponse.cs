/*
 * Response returning a SimplePay registration form as raw HTML text.
 */
using QuateRen.PelraNex.Common.CommunicationBase;

namespace QuateRen.PelraNex.ServiceData.DTOs.CustomerSimplePay
{
    public class RegisterBankCardResponse : ResponseBase
    {
        public string SimplePayRegistrationFormHTMLContent { get; set; }
    }
}
