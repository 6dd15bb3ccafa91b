using QuateRen.PelraNex.Common.CommunicationBase;
using QuateRen.PelraNex.Common.Utilities;

namespace QuateRen.PelraNex.ServiceData.DTOs.Ride.Complaint
{
    /// <summary>
    /// Result of accepting a complaint; only the base response fields are carried.
    /// </summary>
    public class AcceptRideComplaintResponse : ResponseBase
    {
    }
}
