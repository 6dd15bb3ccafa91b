using QuateRen.PelraNex.Mobile.Common.Entities.ApiResponses;


namespace QuateRen.PelraNex.Mobile.PassengerApp.Entites.ApiResponses{

    
	/// <summary>
	/// Reply to customer registration.
	/// </summary>
	public class CustomerRegistrationAPIResponse : ApiResponseBase{
		/// <summary>
		/// The id of the logged in customer
		///</summary >
		public long CustomerID { get; set; }
	}
}
