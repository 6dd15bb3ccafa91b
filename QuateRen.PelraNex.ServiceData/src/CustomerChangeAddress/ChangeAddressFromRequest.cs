/*
 * Sets a new starting address for the ride named by RideId, mirroring the destination change
 * request.
 */
using QuateRen.PelraNex.Common.CommunicationBase;
using QuateRen.PelraNex.ServiceData.DTOs.Common;

namespace QuateRen.PelraNex.ServiceData.DTOs.CustomerChangeAddress {
    public class ChangeAddressFromRequest : RequestBase {

        public Address AddressFrom { get; set; }

        public long RideId { get; set; }
    }
}
