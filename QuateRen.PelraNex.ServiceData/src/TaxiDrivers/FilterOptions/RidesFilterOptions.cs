/*
 * Adds a Days count and a Rides count to the base filter fields.
 */
namespace QuateRen.PelraNex.ServiceData.DTOs.TaxiDrivers.FilterOptions
{
    public class RidesFilterOptions : FilterOptionsBase
    {
        public int Days { get; set; }
        public int Rides { get; set; }
    }
}
