/*
 * Request to confirm a new destination address for a ride given by its id; the response adds
 * nothing to ResponseBase.
 */
using QuateRen.PelraNex.Common.CommunicationBase;
using QuateRen.PelraNex.ServiceData.DTOs.Common;

namespace QuateRen.PelraNex.ServiceData.DTOs.RideAddressConfirmation
{
    public class ConfirmAddressToRequest : RequestBase
    {
        public long RideId { get; set; }
        public Address NewAddress { get; set; }
        
    }

    public class ConfirmAddressToResponse : ResponseBase
    {
    }
}
