/*
 * Decline cause pairing a numeric identifier with display text.
 */
namespace QuateRen.PelraNex.ServiceData.DTOs.DriverOrder.DeclineRide
{
    public class RideDeclineCauseInfo
    {
        public long CauseId { get; set; }

        public string Text { get; set; }
    }
}
