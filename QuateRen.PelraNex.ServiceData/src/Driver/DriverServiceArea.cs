/*
 * Pairs a user id with the name of a service area.
 */
namespace QuateRen.PelraNex.ServiceData.DTOs.Driver
{
    public class DriverServiceArea
    {
        public long UserId { get; set; }
        public string ServiceAreaName { get; set; }
    }
}
