/*
 * Request that identifies a ride only by its numeric identifier.
 */
using QuateRen.PelraNex.Common.CommunicationBase;

namespace QuateRen.PelraNex.ServiceData.DTOs.CustomerRide
{
    public class CustomerLateRequest : RequestBase
    {
        public long RideId { get; set; }
    }
}
