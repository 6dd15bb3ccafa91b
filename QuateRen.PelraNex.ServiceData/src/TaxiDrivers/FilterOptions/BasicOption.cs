/*
 * Adds nothing to FilterOptionsBase, so it filters by the base fields alone.
 */
namespace QuateRen.PelraNex.ServiceData.DTOs.TaxiDrivers.FilterOptions
{
    public class BasicOption : FilterOptionsBase
    {
    }
}
