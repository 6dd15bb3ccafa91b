/*
 * Like ServiceAreaInfo but with required centre coordinates, and without time zone or currency.
 */
namespace QuateRen.PelraNex.ServiceData.DTOs.TaxiDrivers
{
    public class ServiceAreaWithGPS
    {
        public long Id { get; set; }
        public string Name { get; set; }
        public string CountryCode { get; set; }
        public double CenterLongitude { get; set; }
        public double CenterLatitude { get; set; }
    }
}
