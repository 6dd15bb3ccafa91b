using QuateRen.PelraNex.Mobile.Common.Entities.ApiResponses;


namespace QuateRen.PelraNex.Mobile.PassengerApp.Entites.ApiResponses{

    
	/// <summary>
	/// Reply to a bank card registration request.
	/// </summary>
	public class RegisterBankCardAPIResponse : ApiResponseBase{
		/// <summary>
		/// SimplePay payment card registration html form as string containing all css and java script
		///</summary >
		public string SimplePayRegistrationFormHTMLContent { get; set; }
	}
}
