namespace QuateRen.PelraNex.ServiceData.DTOs.CustomerBillingData {

    /// <summary>
    /// ILLETEK:
    /// Adószám 8. jegye
    /// ---
    /// Lakossági - 1
    /// Közületi - 2
    /// ÁFA köteles - 3
    /// Belföldi leányvállalattal rendelkező takarékszSÖVETKEZET - 4
    /// </summary>
    public class BillingInformation {

        /// <summary>
        /// Identifier that update and delete requests refer to.
        /// </summary>
        public long Id { get; set; }

        public string BillingName { get; set; }

        ///  Ilyen formátumú : 99999999-9-99 vagy 99999999-9-9
        public string TaxNumber { get; set; }

        /// <summary>
        /// Country code of the tax number, kept separate from the address country.
        /// </summary>
        public string TaxNumberCountryCode { get; set; }

        /// <summary>
        /// The address is split into fields rather than held as one line.
        /// </summary>
        public string AddressCountryCode { get; set; }

        public string AddressZipCode { get; set; }

        public string AddressCity { get; set; }

        public string AddressStreet { get; set; }

    }
}
