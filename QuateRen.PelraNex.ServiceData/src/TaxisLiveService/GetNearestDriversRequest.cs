/*
 * Adds a result count to every member of GetNearestDriverRequest, whose data contract it inherits.
 */
using System.Runtime.Serialization;
using QuateRen.PelraNex.Data.Common.TaxisLive;

namespace QuateRen.PelraNex.ServiceData.DTOs.TaxisLiveService
{
    [DataContract]
    public class GetNearestDriversRequest : GetNearestDriverRequest
    {
        [DataMember]
        public int NumberOfResults { get; set; }
    }
}
