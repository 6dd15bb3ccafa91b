/*
 * Request naming a ride by id and listing RideFeeSharingData entries, each a phone number with a
 * share amount.
 */
using QuateRen.PelraNex.Common.CommunicationBase;
using System.Collections.Generic;

namespace QuateRen.PelraNex.ServiceData.DTOs.CustomerRideFeeSharing
{
    public class StartRideFeeSharingRequest : RequestBase
    {
        public long RideId { set; get; }
        public List<RideFeeSharingData> RideFeeSharingData { set; get; }
    }
}
