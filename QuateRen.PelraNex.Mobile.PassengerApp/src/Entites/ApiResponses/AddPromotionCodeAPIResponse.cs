using QuateRen.PelraNex.Mobile.Common.Entities.ApiResponses;
using QuateRen.PelraNex.ServiceData.DTOs.CustomerVoucher;


namespace QuateRen.PelraNex.Mobile.PassengerApp.Entites.ApiResponses{

    
	/// <summary>
	/// Reply to adding a promotion code; it carries the customer's vouchers.
	/// </summary>
	public class AddPromotionCodeAPIResponse : ApiResponseBase{
		/// <summary>
		/// Vouchers owned by the customer
		///</summary >
		public List<Voucher> Vouchers { get; set; }
	}
}
