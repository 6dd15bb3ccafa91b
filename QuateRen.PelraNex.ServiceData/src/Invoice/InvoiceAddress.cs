/*
 * Holds an invoice address as separate country, zip, city and street parts.
 */
namespace QuateRen.PelraNex.ServiceData.DTOs.Invoice
{
    public class InvoiceAddress
    {
        public string CountryCode { get; set; }
        public string ZipCode { get; set; }
        public string City { get; set; }
        public string Street { get; set; }        
        /// <summary>
        /// Builds the address as "Zip City, Street", so 1234, Town and Main 5 give "1234 Town, Main
        /// 5". Null parts become empty, and CountryCode is left out.
        /// </summary>
        public string AddressFull => ZipCode + " " + City + ", " + Street;
    }
}
