/*
 * Pairs two Rate values, the current one and the last one, with the base response fields.
 */
using QuateRen.PelraNex.ServiceData.DTOs.Common;
using QuateRen.PelraNex.Mobile.Common.Entities.ApiResponses;


namespace QuateRen.PelraNex.Mobile.PassengerApp.Entites.ApiResponses{

    
	public class GetCurrentAndLastRatesForCustomerAPIResponse : ApiResponseBase{

		public Rate Current { get; set; }

		public Rate Last { get; set; }
	}
}
