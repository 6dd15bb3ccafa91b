/*
 * Returns the access and refresh tokens, the driver's id and first and last name, and optional
 * service area data. The area id and its center coordinates are nullable, so they can be absent.
 */
using QuateRen.PelraNex.ServiceData.DTOs.Common;
using QuateRen.PelraNex.Common.CommunicationBase;

namespace QuateRen.PelraNex.ServiceData.DTOs.Driver
{
    public class LoginDriverResponse : ResponseBase
    {
        public string AccessToken { get; set; }
        public string RefreshToken { get; set; }
        public long DriverId { get; set; }
        public string FirstName { get; set; }
        public string LastName { get; set; }
        public long? ServiceAreaId { get; set; }
        public double? ServiceAreaCenterLatitude { get; set; }
        public double? ServiceAreaCenterLongitude { get; set; }
    }
}
