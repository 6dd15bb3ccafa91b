/*
 * Empty response to a ride rating. It adds nothing to ResponseBase, so any result comes from the
 * base type.
 */
using QuateRen.PelraNex.Common.CommunicationBase;
using QuateRen.PelraNex.ServiceData.DTOs.Common;
using QuateRen.PelraNex.ServiceData.DTOs.CustomerApplicationStartValidation;
using QuateRen.PelraNex.ServiceData.DTOs.CustomerAfterRideRating;

namespace QuateRen.PelraNex.ServiceData.DTOs.CustomerAfterRideRating {
    public class RatingAfterRideResponse : ResponseBase {
    }
}
