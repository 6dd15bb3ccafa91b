/*
 * Shared driver-list filter fields; every field except SelectedTab is nullable, so an unset filter
 * can be told apart from a chosen value.
 */
using QuateRen.PelraNex.ServiceData.DTOs.Common;

namespace QuateRen.PelraNex.ServiceData.DTOs.TaxiDrivers.FilterOptions
{
    public class FilterOptionsBase
    {
        public long? TaxiBrandId { get; set; }
        public int? Take { get; set; }
        public SourceSystemType? SourceSystem { get; set; }
        public long? SpokenLanguageAbilityId { get; set; }
        public FuelType? FuelType { get; set; }
        public long? AbilityId { get; set; }
        public string PlateNumber { get; set; }
        /// <summary>
        /// DriverUrhs is a single string here, while CentralMessageFilterOptions takes urhs as an
        /// array.
        /// </summary>
        public string DriverUrhs { get; set; }
        public string CarBrand { get; set; }
        public string CarType { get; set; }
        /// <summary>
        /// SelectedTab is never null and falls back to the enum's default when unset.
        /// </summary>
        public DriverListTabs SelectedTab { get; set; }
    }
}
