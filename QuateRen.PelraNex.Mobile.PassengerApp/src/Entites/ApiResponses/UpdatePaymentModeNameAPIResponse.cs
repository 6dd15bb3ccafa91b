/*
 * Payment mode rename response that declares nothing beyond ApiResponseBase.
 */
using QuateRen.PelraNex.Mobile.Common.Entities.ApiResponses;


namespace QuateRen.PelraNex.Mobile.PassengerApp.Entites.ApiResponses{

    
	public class UpdatePaymentModeNameAPIResponse : ApiResponseBase{

	}
}
