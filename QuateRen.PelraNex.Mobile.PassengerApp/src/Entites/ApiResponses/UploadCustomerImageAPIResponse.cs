using QuateRen.PelraNex.Mobile.Common.Entities.ApiResponses;


namespace QuateRen.PelraNex.Mobile.PassengerApp.Entites.ApiResponses{

    
	/// <summary>
	/// Reply to uploading the customer image.
	/// </summary>
	public class UploadCustomerImageAPIResponse : ApiResponseBase{
		/// <summary>
		/// Additional information, e.g in Suceeded is false this messages tells you what goes wrong.
		///</summary >
		public string Message { get; set; }
	}
}
