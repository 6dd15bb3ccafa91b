using QuateRen.PelraNex.Mobile.Common.Entities.ApiResponses;


namespace QuateRen.PelraNex.Mobile.PassengerApp.Entites.ApiResponses{

    
	/// <summary>
	/// Reply to a request to restore a profile.
	/// </summary>
	public class RequestProfileRestorationAPIResponse : ApiResponseBase{
		/// <summary>
		/// Overflow check whether client profile really deleted, if not the restore process does not neede to be continued. Might be called having to logged out, authorization is usable in this  state
		///</summary >
		public bool IsProfileDeleted { get; set; }
	}
}
