/*
 * Response returning fee-sharing records as bare long ids only, not full RideFeeSharingInfo
 * objects.
 */
using QuateRen.PelraNex.Common.CommunicationBase;
using System.Collections.Generic;

namespace QuateRen.PelraNex.ServiceData.DTOs.CustomerRideFeeSharing
{
    public class GetRideFeeSharingResponse : ResponseBase
    {
        public List<long> RideFeeSharings { get; set; }
    }
}
