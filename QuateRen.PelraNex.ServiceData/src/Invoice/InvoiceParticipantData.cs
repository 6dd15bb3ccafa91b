/*
 * Describes one party to an invoice: the name, the tax number and its country code, the address,
 * two tax status flags and a group VAT number.
 */
namespace QuateRen.PelraNex.ServiceData.DTOs.Invoice
{
    public class InvoiceParticipantData
    {
        /// <summary>
        /// Creates an empty Address, so callers can set its parts without first checking for null.
        /// </summary>
        public InvoiceParticipantData()
        {
            this.Address = new InvoiceAddress();            
        }
        public string Name { get; set; }
        public string TaxNumber { get; set; }
        public string TaxNumberCountryCode { get; set; }
        public InvoiceAddress Address { get; set; }
        public bool IsSmallAmountTaxPayer { get; set; }
        public bool VatExemptStatus { get; set; }
        public string GroupVATNumber { get; set; }
    }
}
