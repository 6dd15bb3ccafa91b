/*
 * Response returning one AddressServiceArea for the requested place, null if left unset.
 */
using QuateRen.PelraNex.Common.CommunicationBase;
using QuateRen.PelraNex.ServiceData.DTOs.Common;

namespace QuateRen.PelraNex.ServiceData.DTOs.CustomerRideOrderQuotations
{
    public class GetPlaceDetailsResponse : ResponseBase
    {
        public AddressServiceArea Address { get; set; }
    }
}
