/*
 * Response returning the matched TaxisLive driver, a flag for a ride in publishing state on that
 * driver, and a DriverAcceptRideResult from the Driver DTO namespace.
 */
using System.Runtime.Serialization;
using QuateRen.PelraNex.Data.Common.TaxisLive;
using QuateRen.PelraNex.ServiceData.DTOs.Driver;

namespace QuateRen.PelraNex.ServiceData.DTOs.TaxisLiveService
{
    [DataContract]
    public class GetAndSetDriverByUrhResponse
    {
        [DataMember]
        public TaxisLive Driver { get; set; }

        [DataMember]
        public bool IsRideInPublishingStateOnDriver { get; set; }

        [DataMember]
        public DriverAcceptRideResult DriverAcceptRideResult { get; set; }
    }
}
