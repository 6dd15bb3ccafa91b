/*
 * Empty data contract, so the request carries no parameters.
 */
using System.Runtime.Serialization;

namespace QuateRen.PelraNex.ServiceData.DTOs.TaxisLiveService
{
    [DataContract]
    public class GetOnlineDriversRequest
    {
    }
}
