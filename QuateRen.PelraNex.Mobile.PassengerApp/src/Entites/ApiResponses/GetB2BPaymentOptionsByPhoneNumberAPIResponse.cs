using QuateRen.PelraNex.Mobile.Common.Entities.ApiResponses;
using QuateRen.PelraNex.ServiceData.DTOs.B2BPayment;


namespace QuateRen.PelraNex.Mobile.PassengerApp.Entites.ApiResponses{

    
	/// <summary>
	/// Reply listing the B2B payment options linked to a phone number.
	/// </summary>
	public class GetB2BPaymentOptionsByPhoneNumberAPIResponse : ApiResponseBase{
		/// <summary>
		/// Stores the payment options, into which the phone number belongs
		///</summary >
		public List<CustomerTaxipay> B2BPaymentOptions { get; set; }
	}
}
