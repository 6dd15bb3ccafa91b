using QuateRen.PelraNex.ServiceData.DTOs.Common;
using QuateRen.PelraNex.Mobile.Common.Entities.ApiResponses;
using QuateRen.PelraNex.ServiceData.DTOs.CustomerRide;
using QuateRen.PelraNex.ServiceData.DTOs.CustomerRide.RecentRide;
using QuateRen.PelraNex.ServiceData.DTOs.CustomerBillingData;


namespace QuateRen.PelraNex.Mobile.PassengerApp.Entites.ApiResponses{

    
	/// <summary>
	/// Reply carrying the full details of one finished ride.
	/// </summary>
	public class GetRecentRideDetailsAPIResponse : ApiResponseBase{
		/// <summary>
		/// Ride id
		///</summary >
		public long RideId { get; set; }
		/// <summary>
		/// Ride serial number
		///</summary >
		public string RideSerialNumber { get; set; }

		/// <summary>
		/// Pickup address.
		/// </summary>
		public Address AddressFrom { get; set; }

		/// <summary>
		/// Destination address.
		/// </summary>
		public Address AddressTo { get; set; }
		/// <summary>
		/// Arrive to the pick up point
		///</summary >
		public DateTime? ArriveToPickupTime { get; set; }
		/// <summary>
		/// Arrive to target
		///</summary >
		public DateTime? ArriveToDestinationTimeUtc { get; set; }
		/// <summary>
		/// List of the port points
		///</summary >
		public List<TimeStampedGpsCoord> TravelPath { get; set; }

		/// <summary>
		/// Details of the driver who made the ride.
		/// </summary>
		public DriverDetails Driver { get; set; }
		/// <summary>
		/// Accept time of the order
		///</summary >
		public DateTime AcceptTimeUtc { get; set; }

		/// <summary>
		/// How the ride was paid.
		/// </summary>
		public ServiceData.DTOs.Common.PaymentType PaymentType { get; set; }

		/// <summary>
		/// Fare amount, in the currency named by Currency.
		/// </summary>
		public double Fare { get; set; }
		/// <summary>
		/// Fare currency
		///</summary >
		public string Currency { get; set; }
		/// <summary>
		/// Applied voucher details
		///</summary >
		public VoucherDetails Voucher { get; set; }
		/// <summary>
		/// Rating for the ride
		///</summary >
		public RideRating RideRating { get; set; }
		/// <summary>
		/// Assets the ride is shared yes/no
		///</summary >
		public bool IsRideFeeShared { get; set; }
		/// <summary>
		/// Payment details (in)form 
		///</summary >
		public BillingInformation BillingInformation { get; set; }
		/// <summary>
		/// Id of the open lost luggage case belongs to the client and the ride
		///</summary >
		public long? OpenedLostLuggageCaseId { get; set; }
		/// <summary>
		/// Flag indicating whether ride has external invoice
		///</summary >
		public bool HasExternalInvoice { get; set; }
		/// <summary>
		/// Registered travel distance during the ride.
		///</summary >
		public double TravelDistanceInKm { get; set; }
		/// <summary>
		/// Travel time during the actual ride.
		///</summary >
		public double TravelTimeInMinute { get; set; }
	}
}
