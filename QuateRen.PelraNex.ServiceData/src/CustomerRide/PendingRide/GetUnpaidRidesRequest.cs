/*
 * Request that declares no fields beyond its RequestBase members.
 */
using QuateRen.PelraNex.Common.CommunicationBase;

namespace QuateRen.PelraNex.ServiceData.DTOs.CustomerRide.PendingRide
{
    public class GetUnpaidRidesRequest : RequestBase
    {
    }
}
