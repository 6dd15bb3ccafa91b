/*
 * Empty data contract; the request carries no parameters.
 */
using System.Runtime.Serialization;

namespace QuateRen.PelraNex.ServiceData.DTOs.RideTransfer6x6
{
    [DataContract]
    public class GetOnlineDriversRequest
    {
    }
}
