/*
 * Adds the id of one terms and conditions record to the base filter.
 */
namespace QuateRen.PelraNex.ServiceData.DTOs.TaxiDrivers.FilterOptions
{
    public class TermsAndConditionsAcceptanceOptions : FilterOptionsBase
    {
        public long TermsAndConditionsId { get; set; }
    }
}
