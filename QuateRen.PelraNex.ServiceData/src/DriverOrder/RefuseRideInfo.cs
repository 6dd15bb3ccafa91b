/*
 * Refusal payload carrying the ride id, a free-text cause and the current coordinates.
 */
namespace QuateRen.PelraNex.ServiceData.DTOs.DriverOrder
{
    public class RefuseRideInfo
    {
        public long RideId { get; set; }
        public string RefusalCause { get; set; }
        public double CurrentLatitide { get; set; }
        public double CurrentLongitude { get; set; }
    }
}
