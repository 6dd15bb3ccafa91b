/*
 * Response to accepting a ride, adding AcceptedRideInfo with passenger details on top of
 * ResponseBase.
 */
using QuateRen.PelraNex.Common.CommunicationBase;

namespace QuateRen.PelraNex.ServiceData.DTOs.DriverOrder
{
    public class AcceptRideResponse : ResponseBase
    {
        public AcceptedRideInfo AcceptedRideInfo { get; set; }
    }
}
