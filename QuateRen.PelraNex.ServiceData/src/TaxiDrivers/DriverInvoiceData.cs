namespace QuateRen.PelraNex.ServiceData.DTOs.TaxiDrivers
{
    /// <summary>
    /// Azonosítja a számlán szereplő sofőrt a gépkocsi rendszámával és az URH azonosítóval.
    /// </summary>
    public class DriverInvoiceData
    {
        /// <summary>
        /// Sofőr gépkocsijának rendszáma
        /// </summary>
        public string PlateNumber { get; set; }

        /// <summary>
        /// Sofőr URH azonosítója
        /// </summary>
        public string DriverUrh { get; set; }
    }
}
