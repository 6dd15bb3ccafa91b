/*
 * Contract to resign a ride given by its id, answered by a message and a success flag.
 */
using System.Runtime.Serialization;

namespace QuateRen.PelraNex.ServiceData.DTOs.RideTransfer6x6.ResignRide
{
    [DataContract]
    public class ResignRideRequest
    {
        [DataMember]
        public long RideId { get; set; }
    }

    [DataContract]
    public class ResignRideResponse
    {
        [DataMember]
        public string Message { get; set; }

        [DataMember]
        public bool IsSuccessful { get; set; }
    }
}
