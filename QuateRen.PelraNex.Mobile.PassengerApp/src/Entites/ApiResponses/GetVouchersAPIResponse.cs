using QuateRen.PelraNex.Mobile.Common.Entities.ApiResponses;
using QuateRen.PelraNex.ServiceData.DTOs.CustomerVoucher;


namespace QuateRen.PelraNex.Mobile.PassengerApp.Entites.ApiResponses{

    
	/// <summary>
	/// Reply listing the customer's vouchers with full details.
	/// </summary>
	public class GetVouchersAPIResponse : ApiResponseBase{
		/// <summary>
		/// Promotional codes owned by the customer
		///</summary >
		public List<FullVoucherInfo> Vouchers { get; set; }
	}
}
