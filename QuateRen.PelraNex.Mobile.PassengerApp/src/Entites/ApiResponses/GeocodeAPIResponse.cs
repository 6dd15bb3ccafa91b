using QuateRen.PelraNex.ServiceData.DTOs.Common;
using QuateRen.PelraNex.Mobile.Common.Entities.ApiResponses;


namespace QuateRen.PelraNex.Mobile.PassengerApp.Entites.ApiResponses{

    
	/// <summary>
	/// Reply to geocoding a position; it may hold several candidate addresses.
	/// </summary>
	public class GeocodeAPIResponse : ApiResponseBase{
		/// <summary>
		/// The address of the selected position
		///</summary >
		public List<AddressServiceArea> Addresses { get; set; }
	}
}
