/*
 * Returns the customer's favourite locations as a list of FavouriteLocationInfo, added to the base
 * response fields.
 */
using QuateRen.PelraNex.Mobile.Common.Entities.ApiResponses;
using QuateRen.PelraNex.ServiceData.DTOs.CustomerFavouriteLocations;


namespace QuateRen.PelraNex.Mobile.PassengerApp.Entites.ApiResponses{

    
	public class GetFavouriteLocationsAPIResponse : ApiResponseBase{
		/// <summary>
		/// The customers fvourite places
		///</summary >
		public List<FavouriteLocationInfo> FavouritePlaces { get; set; }
	}
}
