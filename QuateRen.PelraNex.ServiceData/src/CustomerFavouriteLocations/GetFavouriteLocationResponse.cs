/*
 * Returns one favourite location in the same shape used by the create and update requests.
 */
using QuateRen.PelraNex.Common.CommunicationBase;
using QuateRen.PelraNex.ServiceData.DTOs.Common;


namespace QuateRen.PelraNex.ServiceData.DTOs.CustomerFavouriteLocations {
    public class GetFavouriteLocationResponse : ResponseBase {

        public FavouriteLocationInfo FavouriteLocationsInfo { get; set; }
    }
}
