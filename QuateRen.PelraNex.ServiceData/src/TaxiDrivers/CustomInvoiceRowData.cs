namespace QuateRen.PelraNex.ServiceData.DTOs.TaxiDrivers
{
    /// <summary>
    /// One invoice line. UnitPrice, NetAmount, VATRate and VATAmount may be null, while
    /// UnitQuantity and GrossAmount always carry a value.
    /// </summary>
    public class CustomInvoiceRowData
    {
        /// <summary>
        /// Sor leírása
        /// </summary>
        public string Description { get; set; }

        /// <summary>
        /// A sor egysegenek neve
        /// </summary>
        public string UnitName { get; set; }

        /// <summary>
        /// A mennyiség száma
        /// </summary>
        public double UnitQuantity { get; set; }

        /// <summary>
        /// Mennyiséghez tartozó egységár
        /// </summary>
        public double? UnitPrice { get; set; }

        /// <summary>
        /// Nettó összeg
        /// </summary>
        public double? NetAmount { get; set; }

        /// <summary>
        /// ÁFA kulcsa
        /// </summary>
        public double? VATRate { get; set; }

        /// <summary>
        /// ÁFA összege
        /// </summary>
        public double? VATAmount { get; set; }

        /// <summary>
        /// Bruttó összeg
        /// </summary>
        public double GrossAmount { get; set; }
    }
}
