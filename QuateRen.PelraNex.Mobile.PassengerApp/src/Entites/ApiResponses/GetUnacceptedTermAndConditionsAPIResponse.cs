/*
 * Carries the currently active terms and the ones published next, using the same two properties as
 * the registration terms response type.
 */
using QuateRen.PelraNex.Mobile.Common.Entities.ApiResponses;
using QuateRen.PelraNex.ServiceData.DTOs.TermsAndConditions;


namespace QuateRen.PelraNex.Mobile.PassengerApp.Entites.ApiResponses{

    
	public class GetUnacceptedTermAndConditionsAPIResponse : ApiResponseBase{
		/// <summary>
		/// Next active
		///</summary >
		public TermAndConditionInfo Active { get; set; }
		/// <summary>
		/// Comming next
		///</summary >
		public TermAndConditionInfo PublishedNext { get; set; }
	}
}
