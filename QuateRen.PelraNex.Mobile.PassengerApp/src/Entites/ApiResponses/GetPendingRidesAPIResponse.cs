using QuateRen.PelraNex.Mobile.Common.Entities.ApiResponses;
using QuateRen.PelraNex.ServiceData.DTOs.CustomerRide.PendingRide;


namespace QuateRen.PelraNex.Mobile.PassengerApp.Entites.ApiResponses{

    
	/// <summary>
	/// Reply collecting every kind of pending item the customer must act on.
	/// </summary>
	public class GetPendingRidesAPIResponse : ApiResponseBase{
		/// <summary>
		/// The unpaid rides
		///</summary >
		public List<UnpaidRide> UnpaidRides { get; set; }
		/// <summary>
		/// Pending sharing invitations
		///</summary >
		public List<RideShareInvitation> RideShareInvitations { get; set; }
		/// <summary>
		/// The unaccepted fare modifications
		///</summary >
		public List<DriverFareModification> DriverFareModifications { get; set; }

		/// <summary>
		/// Fare modifications tied to deleted rides.
		/// </summary>
		public List<DeletedRideFareModification> DeletedRideFareModifications { get; set; }
		/// <summary>
		/// List of ride sharings were awaiting sharings
		///</summary >
		public List<AwaitedRideShare> AwaitedRideShares { get; set; }
		/// <summary>
		/// List of  ride changes were awaiting confirmation
		///</summary >
		public List<AwaitedFareModification> AwaitedFareModifications { get; set; }
	}
}
