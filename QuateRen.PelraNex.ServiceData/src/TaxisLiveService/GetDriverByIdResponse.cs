/*
 * Response carrying the TaxisLive entry for the requested driver id.
 */
using System.Runtime.Serialization;
using QuateRen.PelraNex.Data.Common.TaxisLive;

namespace QuateRen.PelraNex.ServiceData.DTOs.TaxisLiveService
{
    [DataContract]
    public class GetDriverByIdResponse
    {
        [DataMember]
        public TaxisLive Driver { get; set; }
    }
}
