/*
 * Returns the id assigned to the newly created favourite location.
 */
using QuateRen.PelraNex.Common.CommunicationBase;
using QuateRen.PelraNex.ServiceData.DTOs.Common;

namespace QuateRen.PelraNex.ServiceData.DTOs.CustomerFavouriteLocations {
    public class CreateFavouriteLocationResponse : ResponseBase {
        public long NewFavouriteLocationId { get; set; }
    }
}
