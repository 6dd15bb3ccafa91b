/*
 * Response with one TaxisLiveDetails entry for the chosen driver.
 */
using System.Runtime.Serialization;
using QuateRen.PelraNex.Data.Common.TaxisLive;

namespace QuateRen.PelraNex.ServiceData.DTOs.TaxisLiveService
{
    [DataContract]
    public class GetNearestDriverResponse
    {
        [DataMember]
        public TaxisLiveDetails LiveDetails { get; set; }
    }
}
