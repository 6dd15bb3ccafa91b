/*
 * Request that adds a single ride id to RequestBase.
 */
using QuateRen.PelraNex.Common.CommunicationBase;

namespace QuateRen.PelraNex.ServiceData.DTOs.CustomerRideDisclaim
{
    public class CustomerRideDisclaimRequest : RequestBase
    {
        public long RideId { set; get; }
    }
}
