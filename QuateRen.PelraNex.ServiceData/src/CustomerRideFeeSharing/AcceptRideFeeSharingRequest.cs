/*
 * Request naming one fee-sharing record by RideFeeSharingId, the same shape as the decline
 * request.
 */
using QuateRen.PelraNex.Common.CommunicationBase;

namespace QuateRen.PelraNex.ServiceData.DTOs.CustomerRideFeeSharing
{
    public class AcceptRideFeeSharingRequest : RequestBase
    {
        public long RideFeeSharingId { set; get; }
    }
}
