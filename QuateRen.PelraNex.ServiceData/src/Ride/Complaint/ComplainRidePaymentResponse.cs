/*
 * Response to a ride payment complaint; it adds no members to ResponseBase.
 */
using QuateRen.PelraNex.ServiceData.DTOs.Common;
using QuateRen.PelraNex.Common.CommunicationBase;

namespace QuateRen.PelraNex.ServiceData.DTOs.Ride.Complaint
{
    public class ComplainRidePaymentResponse : ResponseBase
    {
    }
}
