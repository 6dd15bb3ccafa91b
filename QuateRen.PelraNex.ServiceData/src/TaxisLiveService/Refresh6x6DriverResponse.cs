/*
 * Response with a single success flag for the refresh.
 */
using System.Runtime.Serialization;

namespace QuateRen.PelraNex.ServiceData.DTOs.TaxisLiveService
{
    [DataContract]
    public class Refresh6x6DriverResponse
    {
        [DataMember]
        public bool IsSuccessful { get; set; }
    }
}
