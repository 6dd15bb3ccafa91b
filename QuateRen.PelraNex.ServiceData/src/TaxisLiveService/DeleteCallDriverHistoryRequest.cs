/*
 * Request carrying only the id of the driver whose call history is deleted.
 */
using System.Runtime.Serialization;

namespace QuateRen.PelraNex.ServiceData.DTOs.TaxisLiveService
{
    [DataContract]
    public class DeleteCallDriverHistoryRequest
    {
        [DataMember]
        public long DriverId { get; set; }
    }
}
