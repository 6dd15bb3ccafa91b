/*
 * Describes a service area by id, name and country code, with a center point whose coordinates are
 * nullable.
 */
namespace QuateRen.PelraNex.ServiceData.DTOs.Driver.ServiceArea
{
    public class ServiceAreaInfo
    {
        public long Id { get; set; }
        public string Name { get; set; }
        public string CountryCode { get; set; }
        public double? CenterLatitude { get; set; }
        public double? CenterLongitude { get; set; }
    }
}
