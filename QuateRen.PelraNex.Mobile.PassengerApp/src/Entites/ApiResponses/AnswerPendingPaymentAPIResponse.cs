using QuateRen.PelraNex.Mobile.Common.Entities.ApiResponses;


namespace QuateRen.PelraNex.Mobile.PassengerApp.Entites.ApiResponses{

    
	/// <summary>
	/// Reply to answering a pending payment.
	/// </summary>
	public class AnswerPendingPaymentAPIResponse : ApiResponseBase{
		/// <summary>
		/// Payment initialization problem occured. Webview with sipplepay web payment content will not be needed.
		///</summary >
		public bool IsSimplePayError { get; set; }
	}
}
