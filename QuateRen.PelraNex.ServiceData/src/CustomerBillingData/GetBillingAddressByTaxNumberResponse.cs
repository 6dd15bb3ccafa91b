/*
 * Returns the address found for a tax number as an InvoiceAddress, together with the company name.
 */
using QuateRen.PelraNex.Common.CommunicationBase;
using QuateRen.PelraNex.ServiceData.DTOs.Invoice;

namespace QuateRen.PelraNex.ServiceData.DTOs.CustomerBillingData {

    public class GetBillingAddressByTaxNumberResponse : ResponseBase {

        public InvoiceAddress Address { get; set; }

        public string CompanyName { get; set; }

    }
}
