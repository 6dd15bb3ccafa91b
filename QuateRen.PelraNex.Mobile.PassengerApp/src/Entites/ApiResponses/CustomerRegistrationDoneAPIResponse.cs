using QuateRen.PelraNex.Mobile.Common.Entities.ApiResponses;
using QuateRen.PelraNex.ServiceData.DTOs.CustomerRegistration;


namespace QuateRen.PelraNex.Mobile.PassengerApp.Entites.ApiResponses{

    
	/// <summary>
	/// Reply sent when registration is finished; the error code is nullable.
	/// </summary>
	public class CustomerRegistrationDoneAPIResponse : ApiResponseBase{
		/// <summary>
		/// The coding meaning the reason if IsSuccess is true
		///</summary >
		public RegistrationBlockingErrorCode? RegistrationBlockingErrorCode { get; set; }
	}
}
