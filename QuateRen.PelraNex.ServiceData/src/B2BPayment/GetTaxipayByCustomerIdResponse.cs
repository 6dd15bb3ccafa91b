/*
 * A customer's Taxipay assets as a list, each with asset id, partner name and type.
 */
using System.Collections.Generic;
using QuateRen.PelraNex.Common.CommunicationBase;

namespace QuateRen.PelraNex.ServiceData.DTOs.B2BPayment
{
    public class GetTaxipayByCustomerIdResponse : ResponseBase
    {
        public List<CustomerTaxipay> CustomerAssets { get; set; }
    }
}
