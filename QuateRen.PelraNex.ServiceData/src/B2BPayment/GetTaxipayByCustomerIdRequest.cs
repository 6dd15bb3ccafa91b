/*
 * Request for the Taxipay assets of the customer with this id.
 */
using QuateRen.PelraNex.Common.CommunicationBase;

namespace QuateRen.PelraNex.ServiceData.DTOs.B2BPayment
{
    public class GetTaxipayByCustomerIdRequest : RequestBase
    {
        public long CustomerId { get; set; }
    }
}
