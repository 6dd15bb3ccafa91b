/*
 * Carries a single UnpaidRide describing the pending payment, the same type
 * GetPendingRidesAPIResponse returns as a list.
 */
using QuateRen.PelraNex.Mobile.Common.Entities.ApiResponses;
using QuateRen.PelraNex.ServiceData.DTOs.CustomerRide.PendingRide;


namespace QuateRen.PelraNex.Mobile.PassengerApp.Entites.ApiResponses{

    
	public class GetPendingPaymentAPIResponse : ApiResponseBase{
		/// <summary>
		/// Pending payment related data
		///</summary >
		public UnpaidRide PendingPayment { get; set; }
	}
}
