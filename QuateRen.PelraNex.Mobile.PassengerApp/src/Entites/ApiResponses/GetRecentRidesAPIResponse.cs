using QuateRen.PelraNex.Mobile.Common.Entities.ApiResponses;
using QuateRen.PelraNex.ServiceData.DTOs.CustomerRide.RecentRide;


namespace QuateRen.PelraNex.Mobile.PassengerApp.Entites.ApiResponses{

    
	/// <summary>
	/// Reply carrying one page of recent rides.
	/// </summary>
	public class GetRecentRidesAPIResponse : ApiResponseBase{
		/// <summary>
		/// The recent rides
		///</summary >
		public List<RecentRideBasicDetails> Rides { get; set; }
		/// <summary>
		/// More pages available
		///</summary >
		public bool HasMoreItems { get; set; }
	}
}
