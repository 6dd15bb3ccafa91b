using QuateRen.PelraNex.Mobile.Common.Entities.ApiResponses;


namespace QuateRen.PelraNex.Mobile.PassengerApp.Entites.ApiResponses{

    
	/// <summary>
	/// Reply to login, carrying the tokens.
	/// </summary>
	public class LoginCustomerAPIResponse : ApiResponseBase{

		/// <summary>
		/// Access token for calls made after login.
		/// </summary>
		public string AccessToken { get; set; }

		/// <summary>
		/// Token used to obtain a new access token.
		/// </summary>
		public string RefreshToken { get; set; }
		/// <summary>
		/// Can be true in case of deleted users, these profiles mustn't be appointed for login.
		///</summary >
		public bool IsCustomerInactive { get; set; }
	}
}
