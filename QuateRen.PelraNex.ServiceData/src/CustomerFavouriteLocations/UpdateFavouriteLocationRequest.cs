using QuateRen.PelraNex.Common.CommunicationBase;
using QuateRen.PelraNex.ServiceData.DTOs.Common;


namespace QuateRen.PelraNex.ServiceData.DTOs.CustomerFavouriteLocations {
    /// <summary>
    /// Use this call to update an existing FavouriteLocation. All fields of an existing favouriteLocation can be updated with this call.
    /// Only customers own FavouriteLocations can be updated.
    /// To add new FavouriteLocation use RCF CreateFavouriteLocation.
    /// To delete a FavouriteLocation use RCF DeleteFavouriteLocation
    /// </summary>
    public class UpdateFavouriteLocationRequest : RequestBase {

        /// <summary>
        /// Favourite Location To Update (all fields of existing FavouriteLocation can be updated with this call.)
        /// To create a new FavouriteLocation use RCF: CreateFavouriteLocationRequest()
        /// </summary>
        public FavouriteLocationInfo FavouriteLocationsInfo { get; set; }
    }

}
