/*
 * Returns preset rating texts in a dictionary keyed by long id, the same type as the
 * SelectedRatingOptionTextIDs entries in RatingAfterRideRequest.
 */
using QuateRen.PelraNex.Common.CommunicationBase;
using QuateRen.PelraNex.ServiceData.DTOs.Common;
using QuateRen.PelraNex.ServiceData.DTOs.CustomerApplicationStartValidation;
using QuateRen.PelraNex.ServiceData.DTOs.CustomerAfterRideRating;
using System.Collections.Generic;

namespace QuateRen.PelraNex.ServiceData.DTOs.CustomerAfterRideRating {
    public class GetRatingOptionTextResponse  : ResponseBase {

        public Dictionary<long,string> DefaultTexts { get; set; }
    }
}
