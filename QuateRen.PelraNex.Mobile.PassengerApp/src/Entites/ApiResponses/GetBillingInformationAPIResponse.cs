/*
 * Returns billing information together with a separate card name string, alongside the base
 * response fields.
 */
using QuateRen.PelraNex.Mobile.Common.Entities.ApiResponses;
using QuateRen.PelraNex.ServiceData.DTOs.CustomerBillingData;


namespace QuateRen.PelraNex.Mobile.PassengerApp.Entites.ApiResponses{

    
	public class GetBillingInformationAPIResponse : ApiResponseBase{

		public BillingInformation BillingInformation { get; set; }

		public string CardName { get; set; }
	}
}
