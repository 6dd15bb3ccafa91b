/*
 * Response carrying the drop-off entries as a list of DriverDropOffs, the same type that
 * TaxisLiveCache holds.
 */
using System.Collections.Generic;
using System.Runtime.Serialization;
using QuateRen.PelraNex.Data.Common.TaxisLive;

namespace QuateRen.PelraNex.ServiceData.DTOs.TaxisLiveService
{
    [DataContract]
    public class GetDriverDropOffsResponse
    {
        [DataMember]
        public List<DriverDropOffs> DriverDropOffs { get; set; }
    }
}
