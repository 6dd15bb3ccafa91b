using System.Collections.Generic;

namespace QuateRen.PelraNex.ServiceData.DTOs.Configuration
{
    /// <summary>
    /// Configuration for the working of the FindDriver algorithm
    /// </summary>
    public class FindDriverConfiguration
    {
        /// <summary>
        /// Chooses which search strategy FindDriver uses.
        /// </summary>
        public DriverSearchLogic DriverSearchLogic { get; set; }

        /// <summary>
        /// Should show up in json as IsRideTakingOverAllowed, according to ride
        /// if null, default is false
        /// </summary>
        public virtual bool RideIsTransferableToCoBrand { get; set; }

        /// <summary>
        /// If not null, each ride begin offered to these brands
        /// </summary>
        public List<CoBrand> CoBrands { get; set; }

        /// <summary>
        /// Number of drivers handled by the geocoding search.
        /// </summary>
        public virtual int DriverGeocodingSearchNumber { get; set; }

        /// <summary>
        /// If more rides was  found in specified radios around the driver position, based on this number drivers are grouped.
        /// If there are more driver in this area or reach this number, union of this group into one driver point, which will be shown on the active application.
        /// </summary>
        public virtual int? DriverGroupingBandWidthMeter { get; set; }

        /// <summary>
        /// If more rides was found within specified second around the driver position, based on this number drivers are grouped.
        /// If there are more driver in this area or reach this number, union of this group into one driver point, which will be shown on the active application.
        /// </summary>
        public virtual int? DriverGroupingBandWidthSec { get; set; }

        /// <summary>
        /// Sets the order of drivers inside a single grouping band.
        /// </summary>
        public WithinBandDriverOrderLogic WithinBandDriverOrderLogic { get; set; }
    }
}
