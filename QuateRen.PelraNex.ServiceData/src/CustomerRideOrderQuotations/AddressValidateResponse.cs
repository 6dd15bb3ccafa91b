/*
 * Response with a nullable service area id, null when none is set.
 */
using QuateRen.PelraNex.Common.CommunicationBase;

namespace QuateRen.PelraNex.ServiceData.DTOs.CustomerRideOrderQuotations
{
    public class AddressValidateResponse : ResponseBase
    {
        public long? ServiceAreaId { get; set; }
    }
}
