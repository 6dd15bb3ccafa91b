/*
 * Request that selects one fee-sharing record by its long id.
 */
using QuateRen.PelraNex.Common.CommunicationBase;

namespace QuateRen.PelraNex.ServiceData.DTOs.CustomerRideFeeSharing
{
    public class GetRideFeeSharingDetailsRequest : RequestBase
    {
        public long RideFeeSharingId { get; set; }
    }
}
