/*
 * Empty response to a destination change, adding nothing to ResponseBase.
 */
using QuateRen.PelraNex.Common.CommunicationBase;
using QuateRen.PelraNex.ServiceData.DTOs.CustomerApplicationStartValidation;
using QuateRen.PelraNex.ServiceData.DTOs.CustomerRide;

namespace QuateRen.PelraNex.ServiceData.DTOs.CustomerChangeAddress {
    public class AddressToChangeResponse : ResponseBase {
    }
}
