/*
 * Returns favourite locations as a list of FavouriteLocationInfo, the same item type that the
 * single get returns.
 */
using QuateRen.PelraNex.Common.CommunicationBase;
using QuateRen.PelraNex.ServiceData.DTOs.Common;
using System.Collections.Generic;


namespace QuateRen.PelraNex.ServiceData.DTOs.CustomerFavouriteLocations {
    public class GetFavouriteLocationsResponse : ResponseBase {
        public List<FavouriteLocationInfo> FavouriteLocationsInfos { get; set; }
    }
}
