/*
 * Reports whether card registration has finished and, separately, whether it succeeded, plus an
 * order reference number string.
 */
using QuateRen.PelraNex.Mobile.Common.Entities.ApiResponses;


namespace QuateRen.PelraNex.Mobile.PassengerApp.Entites.ApiResponses{

    
	public class PollCardRegistrationProgressAPIResponse : ApiResponseBase{
		/// <summary>
		/// Card registration process has ended.
		///</summary >
		public bool CardRegistrationFinished { get; set; }

		public bool CardRegistrationSucceeded { get; set; }

		public string SimplePayOrderReferenceNumber { get; set; }
	}
}
