using QuateRen.PelraNex.Common.CommunicationBase;
using QuateRen.PelraNex.ServiceData.DTOs.Common;
using QuateRen.PelraNex.ServiceData.DTOs.CustomerApplicationStartValidation;
using QuateRen.PelraNex.ServiceData.DTOs.CustomerAfterRideRating;
using System.Collections.Generic;

namespace QuateRen.PelraNex.ServiceData.DTOs.CustomerAfterRideRating {
    /// <summary>
    /// Ratings are nullable so the customer can rate only the driver, only the car, or neither.
    /// </summary>
    public class RatingAfterRideRequest : RequestBase {

        public long RideId { get; set; }

        public int? DriverRating { get; set; }

        public int? CarRating { get; set; }

        /// <summary>
        /// Filled only when the customer send comment.
        /// </summary>
        public string TextRating { get; set; }

        /// <summary>
        /// Rating options that are selected via the customer.
        /// Example usage: url -> /api/rcf/CustomerServiceApi/RatingAfterRideRequest?RideId=1234&SelectedRatingOptionTextIDs=1628701&SelectedRatingOptionTextIDs=1628706&SelectedRatingOptionTextIDs=2628705
        /// </summary>
        public List<long> SelectedRatingOptionTextIDs { get; set; }
    }
}
