/*
 * Data contract polling the current state of the ride with this id.
 */
using System.Runtime.Serialization;

namespace QuateRen.PelraNex.ServiceData.DTOs.RideTransfer6x6
{
    [DataContract]
    public class PollRideStateRequest
    {
        [DataMember]
        public long RideId { get; set; }
    }
}
