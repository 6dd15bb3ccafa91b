/*
 * Request that names the SOS signal by driver id rather than by signal id.
 */
using System.Runtime.Serialization;

namespace QuateRen.PelraNex.ServiceData.DTOs.TaxisLiveService
{
    [DataContract]
    public class RemoveSOSSignalRequest
    {
        [DataMember]
        public long DriverId { get; set; }
    }
}
