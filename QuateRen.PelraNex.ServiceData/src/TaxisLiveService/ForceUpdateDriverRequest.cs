/*
 * Request carrying only the id of the driver to force an update for.
 */
using System.Runtime.Serialization;

namespace QuateRen.PelraNex.ServiceData.DTOs.TaxisLiveService
{
    [DataContract]
    public class ForceUpdateDriverRequest
    {
        [DataMember]
        public long DriverId { get; set; }
    }
}
