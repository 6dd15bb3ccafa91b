/*
 * Request for Taxipay assets looked up by phone number alone.
 */
using QuateRen.PelraNex.Common.CommunicationBase;

namespace QuateRen.PelraNex.ServiceData.DTOs.B2BPayment
{
    public class GetTaxipayByPhoneNumberRequest : RequestBase
    {
        public string PhoneNumber { get; set; }
    }
}
