using QuateRen.PelraNex.Mobile.Common.Entities.ApiResponses;


namespace QuateRen.PelraNex.Mobile.PassengerApp.Entites.ApiResponses{

    
	/// <summary>
	/// Reply carrying the id of the newly opened lost luggage case.
	/// </summary>
	public class OpenLostLuggageCaseAPIResponse : ApiResponseBase{
		/// <summary>
		/// Id of the lost luggage case
		///</summary >
		public long LostLostLuggageId { get; set; }
	}
}
