/*
 * Asks for a customer's ride state. RideId is nullable and can be left out.
 */
using QuateRen.PelraNex.Common.CommunicationBase;

namespace QuateRen.PelraNex.ServiceData.DTOs.CustomerApplicationStartValidation {
    public class GetCustomerRideStateRequest : RequestBase {

        public long? RideId { get; set; }
    }
}
