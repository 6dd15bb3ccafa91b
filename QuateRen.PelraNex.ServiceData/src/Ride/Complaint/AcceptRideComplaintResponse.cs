/*
 * Response to accepting a complaint; it adds no members to ResponseBase.
 */
using QuateRen.PelraNex.Common.CommunicationBase;

namespace QuateRen.PelraNex.ServiceData.DTOs.Ride.Complaint
{
    public class AcceptRideComplaintResponse : ResponseBase
    {
    }
}
