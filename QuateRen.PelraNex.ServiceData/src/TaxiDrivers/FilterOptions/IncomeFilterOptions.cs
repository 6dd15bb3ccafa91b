/*
 * Adds a Days count and an integer Income to the base filter fields.
 */
namespace QuateRen.PelraNex.ServiceData.DTOs.TaxiDrivers.FilterOptions
{
    public class IncomeFilterOptions : FilterOptionsBase
    {
        public int Days { get; set; }
        public int Income { get; set; }
    }
}
