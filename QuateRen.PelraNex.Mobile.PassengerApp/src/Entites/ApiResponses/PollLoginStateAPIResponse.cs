/*
 * Returns a nullable flag, so a null confirmation state differs from false.
 */
using QuateRen.PelraNex.Mobile.Common.Entities.ApiResponses;


namespace QuateRen.PelraNex.Mobile.PassengerApp.Entites.ApiResponses{

    
	public class PollLoginStateAPIResponse : ApiResponseBase{

		public bool? IsUnderConfirmation { get; set; }
	}
}
