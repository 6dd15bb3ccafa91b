using QuateRen.PelraNex.Mobile.Common.Entities.ApiResponses;
using QuateRen.PelraNex.ServiceData.DTOs.CustomerApplicationStartValidation;


namespace QuateRen.PelraNex.Mobile.PassengerApp.Entites.ApiResponses{

    
	/// <summary>
	/// Reply saying whether the customer is in a ride, with the minimal state of each current ride.
	/// </summary>
	public class GetRideInfoAPIResponse : ApiResponseBase{
		/// <summary>
		/// Determines whether the client currently has ride
		///</summary >
		public bool IsInRide { get; set; }
		/// <summary>
		/// The minimal states of the current rides
		///</summary >
		public List<CustomerRideStateMinimal> RidesMinimal { get; set; }
	}
}
