namespace QuateRen.PelraNex.ServiceData.DTOs.TaxiDrivers
{
    /// <summary>
    /// A számlán címzettként szereplő cég adatai.
    /// Azonosítja a számlákon szereplő céget az adóazonosító jellel, bankszámlaszámmal, cégnévvel és címadatokkal.
    /// </summary>
    public class RecipientCompanyInfo
    {
        /// <summary>
        /// Cég egyedi azonositója
        /// </summary>
        public long CompanyId { get; set; }

        /// <summary>
        /// Adoazonosító jel
        /// </summary>
        public string CorporateTaxNumber { get; set; }

        /// <summary>
        /// Adószám változó része
        /// </summary>
        public string TaxNumberVariablePart { get; set; }

        /// <summary>
        /// Cég országkódja
        /// </summary>
        public string CompanyAddressCountryCode { get; set; }

        /// <summary>
        /// Cég irányítószám
        /// </summary>
        public string CompanyAddressZipCode { get; set; }

        /// <summary>
        /// Cég város
        /// </summary>
        public string CompanyAddressCity { get; set; }


        /// <summary>
        /// Cég utca, házszám
        /// </summary>
        public string CompanyAddressStreet { get; set; }

        /// <summary>
        /// Cég bankszámla száma
        /// </summary>
        public string BankAccountNumber { get; set; }

        /// <summary>
        /// Egyéni vállalkozó keresztneve
        /// </summary>
        public string EntrepreneurFirstName { get; set; }

        /// <summary>
        /// Egyéni vállalkozó vezetékneve
        /// </summary>
        public string EntrepreneurLastName { get; set; }

        /// <summary>
        /// Számlán szereplő cég név
        /// </summary>
        public string CompanyName { get; set; }

        /// <summary>
        /// Cég összevont cím
        /// </summary>
        public string CompanyAddressFull => $"{CompanyAddressZipCode} {CompanyAddressCity}, {CompanyAddressStreet}";

        /// <summary>
        /// <c>true</c>, ha a cég egyéni vállalkozó
        /// </summary>
        public bool IsEntrepreneur { get; set; }
    }
}
