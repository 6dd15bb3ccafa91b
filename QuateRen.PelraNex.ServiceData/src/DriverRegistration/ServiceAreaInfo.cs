/*
 * A service area's id and name, with a country code held as a plain string.
 */
namespace QuateRen.PelraNex.ServiceData.DTOs.DriverRegistration
{
    public class ServiceAreaInfo
    {
        public long Id { get; set; }

        public string Name { get; set; }

        public string CountryCode { get; set; }
    }
}
