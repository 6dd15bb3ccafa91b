/*
 * Data contract refusing the ride with the given id.
 */
using System.Runtime.Serialization;

namespace QuateRen.PelraNex.ServiceData.DTOs.RideTransfer6x6
{
    [DataContract]
    public class RefuseRideRequest
    {
        [DataMember]
        public long RideId { get; set; }
    }
}
