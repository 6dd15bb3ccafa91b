/*
 * Request carrying only the id of the driver to remove.
 */
using System.Runtime.Serialization;

namespace QuateRen.PelraNex.ServiceData.DTOs.TaxisLiveService
{
    [DataContract]
    public class RemoveDriverByIdRequest
    {
        [DataMember]
        public long DriverId { get; set; }
    }
}
