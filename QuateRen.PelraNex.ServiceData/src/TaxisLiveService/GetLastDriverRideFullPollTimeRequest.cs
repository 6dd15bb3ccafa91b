/*
 * Request pairing a ride id with a driver id to look up a single last full poll time.
 */
using System.Runtime.Serialization;

namespace QuateRen.PelraNex.ServiceData.DTOs.TaxisLiveService
{
    [DataContract]
    public class GetLastDriverRideFullPollTimeRequest
    {
        [DataMember]
        public long RideId { get; set; }

        [DataMember]
        public long DriverId { get; set; }
    }
}
