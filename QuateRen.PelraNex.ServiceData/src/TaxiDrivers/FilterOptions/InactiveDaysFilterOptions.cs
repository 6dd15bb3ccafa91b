/*
 * Adds a Days count to the base driver filter fields.
 */
namespace QuateRen.PelraNex.ServiceData.DTOs.TaxiDrivers.FilterOptions
{
    public class InactiveDaysFilterOptions : FilterOptionsBase
    {
        public int Days { get; set; }
    }
}
