using QuateRen.PelraNex.Mobile.Common.Entities.ApiResponses;


namespace QuateRen.PelraNex.Mobile.PassengerApp.Entites.ApiResponses{

    
	/// <summary>
	/// Reply carrying the driver image for a ride.
	/// </summary>
	public class GetDriverImageForRideAPIResponse : ApiResponseBase{
		/// <summary>
		/// Binary image data. Mayny be null if driver does not load the image or the request fails.
		///</summary >
		public byte[] ImageData { get; set; }
	}
}
