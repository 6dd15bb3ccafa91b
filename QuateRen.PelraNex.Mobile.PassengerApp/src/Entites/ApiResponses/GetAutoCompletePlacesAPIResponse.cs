/*
 * Wraps a list of autocomplete place results on top of the common response fields from
 * ApiResponseBase.
 */
using QuateRen.PelraNex.Mobile.Common.Entities.ApiResponses;
using QuateRen.PelraNex.ServiceData.DTOs.CustomerRideOrderQuotations;


namespace QuateRen.PelraNex.Mobile.PassengerApp.Entites.ApiResponses{

    
	public class GetAutoCompletePlacesAPIResponse : ApiResponseBase{
		/// <summary>
		/// Search results
		///</summary >
		public List<AutoCompletePlaceInfo> Results { get; set; }
	}
}
