/*
 * Shape returned by a taxpayer query: a company name and an InvoiceAddress, both null until they
 * are set.
 */
using QuateRen.PelraNex.ServiceData.DTOs.Invoice;

namespace QuateRen.PelraNex.ServiceData.DTOs.Nav
{
    public class QueryTaxpayerDto
    {
        public QueryTaxpayerDto()
        {

        }

        public InvoiceAddress Address { get; set; }
        public string CompanyName { get; set; }
    }
}
