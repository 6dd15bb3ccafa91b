/*
 * Response returning one RideFeeSharingInfo, null when the sender leaves it unset.
 */
using QuateRen.PelraNex.Common.CommunicationBase;

namespace QuateRen.PelraNex.ServiceData.DTOs.CustomerRideFeeSharing
{
    public class GetRideFeeSharingDetailsResponse : ResponseBase
    {
        public RideFeeSharingInfo RideFeeSharingInfo { set; get; }
    }
}
