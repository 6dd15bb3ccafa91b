/*
 * Sets a new destination address for the ride named by RideId. If RideId is never set, it defaults
 * to 0.
 */
using QuateRen.PelraNex.Common.CommunicationBase;
using QuateRen.PelraNex.ServiceData.DTOs.Common;
using QuateRen.PelraNex.ServiceData.DTOs.CustomerRide;

namespace QuateRen.PelraNex.ServiceData.DTOs.CustomerChangeAddress {
    public class AddressToChangeRequest : RequestBase {

        public Address AddressTo { get; set; }

        public long RideId { get; set; }

    }
}
