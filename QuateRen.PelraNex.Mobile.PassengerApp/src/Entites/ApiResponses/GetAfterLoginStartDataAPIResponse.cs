using QuateRen.PelraNex.ServiceData.DTOs.Common;
using QuateRen.PelraNex.Mobile.Common.Entities.ApiResponses;
using QuateRen.PelraNex.ServiceData.DTOs.CustomerAfterLoginStartData;
using QuateRen.PelraNex.ServiceData.DTOs.CustomerFavouriteLocations;


namespace QuateRen.PelraNex.Mobile.PassengerApp.Entites.ApiResponses{

    
	/// <summary>
	/// Settings and customer data loaded once after login. Distances are in meters and periods are
	/// in the unit named by each field.
	/// </summary>
	public class GetAfterLoginStartDataAPIResponse : ApiResponseBase{
		/// <summary>
		/// The minimum air distance which qualifies the order to qoffer request
		///</summary >
		public double MinimumOrderAirDistanceMeter { get; set; }
		/// <summary>
		/// The permited air distance between pickup request an exists request
		///</summary >
		public int DistanceToReusePickupPointsInMeters { get; set; }
		/// <summary>
		/// Threshold in minute to relocate map to the last clicked position after inactivity
		///</summary >
		public int OrderClientMapInactivityRefreshThresoldMinute { get; set; }
		/// <summary>
		/// Coodinates for the default map center on order client map
		///</summary >
		public GPSCoord OrderClientDefaultMapCenterCoordinates { get; set; }
		/// <summary>
		/// Period in sec of the two request for ride state poll required after submiting ider oferr
		///</summary >
		public int OrderClientRideStatePollThresoldSec { get; set; }
		/// <summary>
		/// Extra abilities available
		///</summary >
		public List<AbilityInfo> ExtraAbilities { get; set; }
		/// <summary>
		/// Vehicle related abilities available
		///</summary >
		public List<AbilityInfo> CarAbilities { get; set; }
		/// <summary>
		/// The urles bank cards
		///</summary >
		public List<BankCardInfo> BankCards { get; set; }
		/// <summary>
		/// Currently active vouchers
		///</summary >
		public List<VoucherInfo> Vouchers { get; set; }
		/// <summary>
		/// The default tariff
		///</summary >
		public Tariff Tariff { get; set; }
		/// <summary>
		/// Favourite locations
		///</summary >
		public List<FavouriteLocationInfo> FavouriteLocationInfos { get; set; }
		/// <summary>
		/// Last destinations
		///</summary >
		public List<Address> LastAddressTos { get; set; }
		/// <summary>
		/// Last source address
		///</summary >
		public List<Address> LastAddressFroms { get; set; }
		/// <summary>
		/// The invitation code
		///</summary >
		public string InvitationCode { get; set; }
		/// <summary>
		/// Dispatcher
		///</summary >
		public string DispatcherHQPhoneNumber { get; set; }
		/// <summary>
		/// Lightweight offer refresh time
		///</summary >
		public int LightWeightOfferRefreshTimeInSec { get; set; }
		/// <summary>
		/// Determines whether primary bank card is expired
		///</summary >
		public bool IsPrimaryBankCardExpired { get; set; }
		/// <summary>
		/// Determines whether one of the customer's brand card is expired
		///</summary >
		public bool HasExpiredBankCard { get; set; }
		/// <summary>
		/// Human readable message corresponding to the expired bank card
		///</summary >
		public string HasExpiredBankCardMessage { get; set; }
	}
}
