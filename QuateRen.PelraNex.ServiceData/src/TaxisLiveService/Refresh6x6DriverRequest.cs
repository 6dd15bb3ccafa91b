/*
 * Request carrying a batch of DriverData6x6 records in one list.
 */
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace QuateRen.PelraNex.ServiceData.DTOs.TaxisLiveService
{
    [DataContract]
    public class Refresh6x6DriverRequest
    {
        [DataMember]
        public List<DriverData6x6> UpdateDriverData { get; set; }
    }
}
