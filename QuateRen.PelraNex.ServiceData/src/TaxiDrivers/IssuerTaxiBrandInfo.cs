namespace QuateRen.PelraNex.ServiceData.DTOs.TaxiDrivers
{
    /// <summary>
    /// The issuing company printed on an invoice. InvoiceAddressFull is computed on each read from
    /// the three address parts and has no setter.
    /// </summary>
    public class IssuerTaxiBrandInfo
    {
        /// <summary>
        ///  Cég TaxiBrandId kódja.
        /// </summary>
        public long TaxiBrandId { get; set; }

        /// <summary>
        ///  Cég Name
        /// </summary>
        public string CompanyName { get; set; }

        /// <summary>
        ///  Cég TaxNumber
        /// </summary>
        public string TaxNumber { get; set; }

        /// <summary>
        ///  Cég InvoiceAddressCountryCode
        /// </summary>
        public string InvoiceAddressCountryCode { get; set; }

        /// <summary>
        ///  Cég InvoiceAddressZipCode
        /// </summary>
        public string InvoiceAddressZipCode { get; set; }

        /// <summary>
        ///  Cég InvoiceAddressCity
        /// </summary>
        public string InvoiceAddressCity { get; set; }

        /// <summary>
        ///  Cég InvoiceAddressStreet
        /// </summary>
        public string InvoiceAddressStreet { get; set; }

        /// <summary>
        ///  Cég InvoiceAddress
        /// </summary>
        public string InvoiceAddressFull => $"{InvoiceAddressZipCode} {InvoiceAddressCity}, {InvoiceAddressStreet}";
    }
}
