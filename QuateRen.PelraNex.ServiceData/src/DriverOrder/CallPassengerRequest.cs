/*
 * Identifies, by RideId, the ride whose passenger is to be called.
 */
using QuateRen.PelraNex.Common.CommunicationBase;

namespace QuateRen.PelraNex.ServiceData.DTOs.DriverOrder
{
    public class CallPassengerRequest : RequestBase
    {
        public long RideId { get; set; }
    }
}
