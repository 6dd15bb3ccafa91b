/*
 * Names one ability by id, display name and the group it belongs to.
 */
namespace QuateRen.PelraNex.ServiceData.DTOs.DriverRegistration
{
    public class DriverAbilityInfo
    {
        public long AbilityId { get; set; }
        public string GroupName { get; set; }
        public string Name { get; set; }
    }
}
