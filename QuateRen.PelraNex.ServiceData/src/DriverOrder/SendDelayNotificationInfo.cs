/*
 * Delay announcement for one ride, given as whole minutes in an int.
 */
namespace QuateRen.PelraNex.ServiceData.DTOs.DriverOrder
{
    public class SendDelayNotificationInfo
    {
        public long RideId { get; set; }
        public int DelayInMinutes { get; set; }
    }
}
