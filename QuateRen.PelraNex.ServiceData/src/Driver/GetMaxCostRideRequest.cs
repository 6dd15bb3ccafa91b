/*
 * Sends only the RequestBase fields when asking for the maximum-cost ride.
 */
using QuateRen.PelraNex.Common.CommunicationBase;

namespace QuateRen.PelraNex.ServiceData.DTOs.Driver
{
    public class GetMaxCostRideRequest : RequestBase
    {
    }
}
