/*
 * Response to refusing a complaint; it adds nothing to ResponseBase.
 */
using QuateRen.PelraNex.Common.CommunicationBase;


namespace QuateRen.PelraNex.ServiceData.DTOs.Ride.Complaint
{
    public class RefuseRideComplaintResponse : ResponseBase
    {
    }
}
