using QuateRen.PelraNex.Common.CommunicationBase;
using QuateRen.PelraNex.ServiceData.DTOs.Common;
using QuateRen.PelraNex.ServiceData.DTOs.CustomerApplicationStartValidation;
using QuateRen.PelraNex.ServiceData.DTOs.CustomerAfterRideRating;

namespace QuateRen.PelraNex.ServiceData.DTOs.CustomerAfterRideRating {
    /// <summary>
    /// For Acquiring preset texts for customer rating.
    /// If there is no rating parameter specified, all texts are returned.
    /// </summary>
    public class GetRatingOptionTextRequest : RequestBase {

        /// <summary>
        /// Both ratings are nullable; leaving them unset returns every preset text.
        /// </summary>
        public int? DriverRating { get; set; }

        public int? CarRating { get; set; }
    }
}
