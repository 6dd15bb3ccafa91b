/*
 * Asks for a single favourite location by its id.
 */
using QuateRen.PelraNex.Common.CommunicationBase;
using QuateRen.PelraNex.ServiceData.DTOs.Common;


namespace QuateRen.PelraNex.ServiceData.DTOs.CustomerFavouriteLocations {
    public class GetFavouriteLocationRequest : RequestBase {

        public long FavouriteLocationId { get; set; }
    }
}
