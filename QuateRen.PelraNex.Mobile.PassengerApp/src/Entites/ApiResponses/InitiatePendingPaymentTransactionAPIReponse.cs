using QuateRen.PelraNex.Mobile.Common.Entities.ApiResponses;


namespace QuateRen.PelraNex.Mobile.PassengerApp.Entites.ApiResponses{

    
	/// <summary>
	/// Reply to starting a pending payment transaction.
	/// </summary>
	public class InitiatePendingPaymentTransactionAPIReponse : ApiResponseBase{
		/// <summary>
		/// Payment initialization problem occured. Webview with sipplepay web payment content will not be needed.
		///</summary >
		public bool IsSimplePayError { get; set; }
	}
}
