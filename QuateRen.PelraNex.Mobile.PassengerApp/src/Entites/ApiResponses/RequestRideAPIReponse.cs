using QuateRen.PelraNex.Mobile.Common.Entities.ApiResponses;
using QuateRen.PelraNex.ServiceData.DTOs.CustomerSimplePay;


namespace QuateRen.PelraNex.Mobile.PassengerApp.Entites.ApiResponses{

    
	/// <summary>
	/// Reply to a ride request.
	/// </summary>
	public class RequestRideAPIReponse : ApiResponseBase{
		/// <summary>
		/// The id of the created ride
		///</summary >
		public long RideId { get; set; }
		/// <summary>
		/// Customers pre authorized bank cards
		///</summary >
		public List<DebitedCustomerBankCard> CustomerCards { get; set; }
		/// <summary>
		/// Payment initialization problem occured. Webview with sipplepay web payment content will not be needed.
		///</summary >
		public bool IsSimplePayPaymentError { get; set; }
	}
}
