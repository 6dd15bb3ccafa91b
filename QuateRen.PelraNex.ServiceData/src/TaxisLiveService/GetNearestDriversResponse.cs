/*
 * Response carrying a list of TaxisLiveDetails, the plural counterpart of
 * GetNearestDriverResponse.
 */
using System.Collections.Generic;
using System.Runtime.Serialization;
using QuateRen.PelraNex.Data.Common.TaxisLive;

namespace QuateRen.PelraNex.ServiceData.DTOs.TaxisLiveService
{
    [DataContract]
    public class GetNearestDriversResponse
    {
        [DataMember]
        public List <TaxisLiveDetails> LiveDetails { get; set; }
    }
}
