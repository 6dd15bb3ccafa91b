/*
 * Describes one nearby driver by id, latitude, longitude, bearing and a list of ability ids, with
 * no distance or state fields.
 */
using System.Collections.Generic;

namespace QuateRen.PelraNex.Data.Common.TaxisLive
{
    public class ListNearTaxisDetails
    {
        public long DriverId { get; set; }
        public double Latitude { get; set; }
        public double Longitude { get; set; }
        public double Bearing { get; set; }
        public List<long> AbilityList { get; set; }
    }
}
