/*
 * Response returning a single DriverLiveState value, the only member the data contract serializes.
 */
using System.Runtime.Serialization;
using QuateRen.PelraNex.Data.Common.DriverLiveState;

namespace QuateRen.PelraNex.ServiceData.DTOs.TaxisLiveService
{
    [DataContract]
    public class CheckAndSetDriverIsAlmostThereResponse
    {
        [DataMember]
        public DriverLiveState driverLiveState { get; set; }
    }
}
