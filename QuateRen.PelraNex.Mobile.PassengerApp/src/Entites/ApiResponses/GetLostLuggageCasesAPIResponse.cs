using QuateRen.PelraNex.Mobile.Common.Entities.ApiResponses;


namespace QuateRen.PelraNex.Mobile.PassengerApp.Entites.ApiResponses{

    
	/// <summary>
	/// Reply carrying the number of lost luggage cases.
	/// </summary>
	public class GetLostLuggageCasesAPIResponse : ApiResponseBase{
		/// <summary>
		/// The count of the customers lost luggages cases
		///</summary >
		public int LostLuggageCount { get; set; }
	}
}
