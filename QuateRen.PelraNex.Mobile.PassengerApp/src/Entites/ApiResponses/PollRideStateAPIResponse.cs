using QuateRen.PelraNex.ServiceData.DTOs.Common;
using QuateRen.PelraNex.Mobile.Common.Entities.ApiResponses;


namespace QuateRen.PelraNex.Mobile.PassengerApp.Entites.ApiResponses{

    
	/// <summary>
	/// Polled reply giving the state of the current ride and the assigned driver and car.
	/// </summary>
	public class PollRideStateAPIResponse : ApiResponseBase{
		/// <summary>
		/// Registration number of the taxi
		///</summary >
		public string RegistrationPlate { get; set; }
		/// <summary>
		/// Brand of the taxi car
		///</summary >
		public string CarBrand { get; set; }
		/// <summary>
		/// Typy of the taxi car
		///</summary >
		public string CarType { get; set; }
		/// <summary>
		/// The frist name of the assigned driver
		///</summary >
		public string DriverFirstName { get; set; }
		/// <summary>
		/// The profil picture of the driver
		///</summary >
		public byte[] ProfilPicture { get; set; }
		/// <summary>
		/// Taxi brand
		///</summary >
		public string BrandName { get; set; }
		/// <summary>
		/// Latitude of the assigned taxi
		///</summary >
		public double? DriverLatitude { get; set; }
		/// <summary>
		/// Longitude of the assigned driver
		///</summary >
		public double? DriverLongitude { get; set; }
		/// <summary>
		/// Id of the assigned driver
		///</summary >
		public long? DriverId { get; set; }
		/// <summary>
		/// Bearing of  assigned driver, correspoding to North
		///</summary >
		public double? DriverBearing { get; set; }

		/// <summary>
		/// Driver's average rating; null when none is given.
		/// </summary>
		public double? DriverRating { get; set; }

		/// <summary>
		/// Phone number of the assigned driver.
		/// </summary>
		public string DriverPhoneNumber { get; set; }
		/// <summary>
		/// The state of the ride
		///</summary >
		public RideStateDTO RideState { get; set; }
		/// <summary>
		/// The id of the current pending ride
		///</summary >
		public long RideId { get; set; }
		/// <summary>
		/// The creation time f the request
		///</summary >
		public DateTime RideCreatedDate { get; set; }
		/// <summary>
		/// The arrival time of the ride
		///</summary >
		public DateTime EstimatedArriveDate { get; set; }
		/// <summary>
		/// The source address of the ride
		///</summary >
		public Address FromAddress { get; set; }
		/// <summary>
		/// The target address of the ride
		///</summary >
		public Address ToAddress { get; set; }
		/// <summary>
		/// Answered the customer rating for the ride or not
		///</summary >
		public bool IsRated { get; set; }
	}
}
