/*
 * Driver ability with its id, its name and its group name.
 */
namespace QuateRen.PelraNex.ServiceData.DTOs.Commission
{
    public class DriverAbilityInfo
    {
        public long AbilityId { get; set; }

        public string GroupName { get; set; }

        public string Name { get; set; }
    }
}
