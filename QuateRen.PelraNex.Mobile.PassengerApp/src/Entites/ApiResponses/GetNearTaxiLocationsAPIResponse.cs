/*
 * Lists details of nearby taxis, using an element type from the shared live taxi data namespace.
 */
using QuateRen.PelraNex.Data.Common.TaxisLive;
using QuateRen.PelraNex.Mobile.Common.Entities.ApiResponses;


namespace QuateRen.PelraNex.Mobile.PassengerApp.Entites.ApiResponses{

    
	public class GetNearTaxiLocationsAPIResponse : ApiResponseBase{
		/// <summary>
		/// Neartaxi informations
		///</summary >
		public List<ListNearTaxisDetails> DriverInfoList { get; set; }
	}
}
