/*
 * Empty response to a starting-address change.
 */
using QuateRen.PelraNex.Common.CommunicationBase;

namespace QuateRen.PelraNex.ServiceData.DTOs.CustomerChangeAddress {
    public class ChangeAddressFromResponse : ResponseBase {
    }
}
