/*
 * Describes a service area by id, name, country code, time zone and currency, with an optional
 * centre point.
 */
namespace QuateRen.PelraNex.ServiceData.DTOs.ServiceArea
{
    public class ServiceAreaInfo
    {
        public long Id { get; set; }
        public string Name { get; set; }
        public string CountryCode { get; set; }
        public string TimeZone { get; set; }
        /// <summary>
        /// The centre coordinates are nullable, so an area may have no centre at all.
        /// </summary>
        public double? CenterLatitude { get; set; }
        public double? CenterLongitude { get; set; }
        public string Currency { get; set; }

    }
}
