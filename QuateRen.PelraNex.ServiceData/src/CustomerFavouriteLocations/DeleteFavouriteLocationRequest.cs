/*
 * Names the favourite location to delete by id. If the id is never set, it is 0.
 */
using QuateRen.PelraNex.Common.CommunicationBase;
using QuateRen.PelraNex.ServiceData.DTOs.Common;


namespace QuateRen.PelraNex.ServiceData.DTOs.CustomerFavouriteLocations {
    public class DeleteFavouriteLocationRequest : RequestBase {

        public long FavouriteLocationId { get; set; }
    }

}
