/*
 * Response carrying the drivers as a list of TaxisLive entries. The list stays null unless it is
 * set.
 */
using System.Collections.Generic;
using System.Runtime.Serialization;
using QuateRen.PelraNex.Data.Common.TaxisLive;

namespace QuateRen.PelraNex.ServiceData.DTOs.TaxisLiveService
{
    [DataContract]
    public class GetAllDriversResponse
    {
        [DataMember]
        public List<TaxisLive> Drivers { get; set; }
    }
}
