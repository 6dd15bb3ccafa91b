/*
 * Maps long keys to default rating option texts, returned with the base response fields.
 */
using QuateRen.PelraNex.Mobile.Common.Entities.ApiResponses;


namespace QuateRen.PelraNex.Mobile.PassengerApp.Entites.ApiResponses{

    
	public class GetRatingOptionTextAPIResponse : ApiResponseBase{
		/// <summary>
		/// The default texts
		///</summary >
		public Dictionary<long, string> DefaultTexts { get; set; }
	}
}
