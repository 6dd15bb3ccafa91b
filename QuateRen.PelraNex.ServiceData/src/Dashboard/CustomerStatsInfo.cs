/*
 * Two counts: customer registrations and SimplePay registrations.
 */
namespace QuateRen.PelraNex.ServiceData.DTOs.Dashboard
{
    public class CustomerStatsInfo
    {
        public int CustomerRegistrationCount { get; set; }

        public int SimplePayRegistrationCount { get; set; }
    }
}
