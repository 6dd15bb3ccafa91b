/*
 * Carries one CustomerData object from the ServiceData DTO namespace together with the base
 * response fields.
 */
using QuateRen.PelraNex.Mobile.Common.Entities.ApiResponses;
using QuateRen.PelraNex.ServiceData.DTOs.CustomerData;


namespace QuateRen.PelraNex.Mobile.PassengerApp.Entites.ApiResponses{

    
	public class GetCustomerDataAPIResponse : ApiResponseBase{
		/// <summary>
		/// Customer related personal data
		///</summary >
		public ServiceData.DTOs.CustomerData.CustomerData CustomerData { get; set; }
	}
}
