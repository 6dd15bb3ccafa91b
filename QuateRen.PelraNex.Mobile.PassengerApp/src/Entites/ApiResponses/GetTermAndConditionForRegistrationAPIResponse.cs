/*
 * Returns the active terms and the next published terms as two TermAndConditionInfo values, the
 * same shape as the unaccepted-terms response.
 */
using QuateRen.PelraNex.Mobile.Common.Entities.ApiResponses;
using QuateRen.PelraNex.ServiceData.DTOs.TermsAndConditions;


namespace QuateRen.PelraNex.Mobile.PassengerApp.Entites.ApiResponses{

    
	public class GetTermAndConditionForRegistrationAPIResponse : ApiResponseBase{

		public TermAndConditionInfo Active { get; set; }

		public TermAndConditionInfo PublishedNext { get; set; }
	}
}
