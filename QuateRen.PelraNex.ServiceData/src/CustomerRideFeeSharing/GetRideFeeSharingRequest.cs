/*
 * Request with no fields of its own; RequestBase supplies everything.
 */
using QuateRen.PelraNex.Common.CommunicationBase;

namespace QuateRen.PelraNex.ServiceData.DTOs.CustomerRideFeeSharing
{
    public class GetRideFeeSharingRequest : RequestBase
    {
    }
}
