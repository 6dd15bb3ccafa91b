/*
 * The request has no data members, so it serializes as an empty contract.
 */
using System.Runtime.Serialization;

namespace QuateRen.PelraNex.ServiceData.DTOs.TaxisLiveService
{
    [DataContract]
    public class GetDriverDropOffsRequest
    {
        public GetDriverDropOffsRequest()
        { }
    }
}
