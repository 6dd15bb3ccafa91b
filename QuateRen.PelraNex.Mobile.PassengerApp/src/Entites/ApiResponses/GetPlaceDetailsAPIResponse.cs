/*
 * Returns one AddressServiceArea for a selected place, while GeocodeAPIResponse returns a list of
 * the same type.
 */
using QuateRen.PelraNex.ServiceData.DTOs.Common;
using QuateRen.PelraNex.Mobile.Common.Entities.ApiResponses;


namespace QuateRen.PelraNex.Mobile.PassengerApp.Entites.ApiResponses{

    
	public class GetPlaceDetailsAPIResponse : ApiResponseBase{
		/// <summary>
		/// The selected place address
		///</summary >
		public AddressServiceArea Address { get; set; }
	}
}
