/*
 * Request naming, by serial numbers, the ride and the complaint on it to accept.
 */
using QuateRen.PelraNex.Common.CommunicationBase;

namespace QuateRen.PelraNex.ServiceData.DTOs.Ride.Complaint
{
    public class AcceptRideComplaintRequest : RequestBase
    {
        public string RideSerialNumber { get; set; }
        public string ComplaintSerialNumber { get; set; }
    }
}
