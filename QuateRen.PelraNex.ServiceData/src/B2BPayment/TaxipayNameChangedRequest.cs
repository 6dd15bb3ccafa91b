/*
 * Request carrying a phone number and the new name tied to it.
 */
using QuateRen.PelraNex.Common.CommunicationBase;

namespace QuateRen.PelraNex.ServiceData.DTOs.B2BPayment
{
    public class TaxipayNameChangedRequest : RequestBase
    {
        public string PhoneNumber { get; set; }

        public string Name { get; set; }
    }
}
