/*
 * Adds no members, so any result travels only in ResponseBase.
 */
using QuateRen.PelraNex.Common.CommunicationBase;

namespace QuateRen.PelraNex.ServiceData.DTOs.CustomerApplicationStartValidation {
    public class CheckUnPaidRideResponse : ResponseBase {
    }
}
