/*
 * Billing information update response that declares no members of its own beyond ApiResponseBase.
 */
using QuateRen.PelraNex.Mobile.Common.Entities.ApiResponses;
using QuateRen.PelraNex.ServiceData.DTOs.CustomerBillingData;


namespace QuateRen.PelraNex.Mobile.PassengerApp.Entites.ApiResponses{

    
	public class UpdateBillingInformationAPIResponse : ApiResponseBase{

	}
}
