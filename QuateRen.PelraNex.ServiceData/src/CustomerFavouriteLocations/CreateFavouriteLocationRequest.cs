using QuateRen.PelraNex.Common.CommunicationBase;
using QuateRen.PelraNex.ServiceData.DTOs.Common;

namespace QuateRen.PelraNex.ServiceData.DTOs.CustomerFavouriteLocations {
    /// <summary>
    /// The Id inside the location is assigned by the service, not the client.
    /// </summary>
    public class CreateFavouriteLocationRequest : RequestBase {

        /// <summary>
        /// Favourite Location To Create, WITHOUT ID
        /// </summary>
        public FavouriteLocationInfo FavouriteLocationsInfo { get; set; }
    }
}
