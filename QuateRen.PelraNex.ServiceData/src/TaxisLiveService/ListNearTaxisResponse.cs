/*
 * Response carrying the taxis found as a list of ListNearTaxisDetails entries.
 */
using System.Collections.Generic;
using System.Runtime.Serialization;
using QuateRen.PelraNex.Data.Common.TaxisLive;

namespace QuateRen.PelraNex.ServiceData.DTOs.TaxisLiveService
{
    [DataContract]
    public class ListNearTaxisResponse
    {
        [DataMember]
        public List <ListNearTaxisDetails> Drivers { get; set; }
    }
}
