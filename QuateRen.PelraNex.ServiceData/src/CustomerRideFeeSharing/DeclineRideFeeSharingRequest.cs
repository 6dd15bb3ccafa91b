/*
 * Request carrying one RideFeeSharingId, mirroring AcceptRideFeeSharingRequest field for field.
 */
using QuateRen.PelraNex.Common.CommunicationBase;

namespace QuateRen.PelraNex.ServiceData.DTOs.CustomerRideFeeSharing
{
    public class DeclineRideFeeSharingRequest : RequestBase
    {
        public long RideFeeSharingId { set; get; }
    }
}
