using QuateRen.PelraNex.Mobile.Common.Entities.ApiResponses;


namespace QuateRen.PelraNex.Mobile.PassengerApp.Entites.ApiResponses{

    
	/// <summary>
	/// Reply carrying the invitation message to share.
	/// </summary>
	public class GetCustomerInvitationMessageAPIResponse : ApiResponseBase{
		/// <summary>
		/// The personalized invitation message containing the invitaton data and a downloadable url for GooglePlayAPP
		///</summary >
		public string InvitationMessage { get; set; }
	}
}
