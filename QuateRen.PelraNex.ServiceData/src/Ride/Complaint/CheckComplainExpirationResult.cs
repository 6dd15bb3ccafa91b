/*
 * Complaint expiry check result: expired flag plus validity window in hours.
 */
namespace QuateRen.PelraNex.ServiceData.DTOs.Ride.Complaint
{
    public class CheckComplainExpirationResult
    {
        public bool IsExpired { get; set; }

        public int ValidityInHours { get; set; }
    }
}
