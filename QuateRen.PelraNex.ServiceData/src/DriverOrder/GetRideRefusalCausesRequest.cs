/*
 * Takes no ride id or other parameter beyond the RequestBase fields.
 */
using QuateRen.PelraNex.Common.CommunicationBase;

namespace QuateRen.PelraNex.ServiceData.DTOs.DriverOrder
{
    public class GetRideRefusalCausesRequest : RequestBase
    {
    }
}
