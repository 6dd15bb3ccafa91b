/*
 * Returns a list of minimal ride states plus an IsInRide flag that is kept separately from that
 * list.
 */
using QuateRen.PelraNex.Common.CommunicationBase;
using System.Collections.Generic;

namespace QuateRen.PelraNex.ServiceData.DTOs.CustomerApplicationStartValidation {
    public class GetCustomerRideStateResponse : ResponseBase {

        public List<CustomerRideStateMinimal> RidesMinimal { get; set; }

        public bool IsInRide { get; set; }
    }
}
