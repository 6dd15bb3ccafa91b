using QuateRen.PelraNex.Common.CommunicationBase;
using QuateRen.PelraNex.ServiceData.DTOs.Common;
using System.Collections.Generic;
using QuateRen.PelraNex.ServiceData.DTOs.Configuration;
using QuateRen.PelraNex.ServiceData.DTOs.CustomerFavouriteLocations;
using QuateRen.PelraNex.ServiceData.DTOs.CustomerRide;

namespace QuateRen.PelraNex.ServiceData.DTOs.CustomerAfterLoginStartData {
    /// <summary>
    /// Settings and saved data the passenger app loads after login.
    /// </summary>
    public class GetAfterLoginStartDataResponse : ResponseBase {

        /// <summary>
        /// Minimum air distance between the starting point of a Ride and the destination of a Ride, required to support OnetimePay
        /// </summary>
        public double MinimumOrderAirDistanceMeter { get; set; }

        /// <summary>
        /// Inactivity threshold to determine if the client need to refresh the map
        /// </summary>
        public int OrderClientMapInactivityRefreshThresoldMinute { get; set; }

        /// <summary>
        /// The default map center of the Order Client Form whan TowGPSCoord are not available
        /// </summary>
        public GPSCoord OrderClientDefaultMapCenterCoordinates { get; set; }

        /// <summary>
        /// The maximum poll frequency that the client need to use for RideStatePoll request
        /// </summary>
        public int OrderClientRideStatePollThresoldSec { get; set; }

        public List<AbilityInfo> ExtraAbilities { get; set; }

        public List<AbilityInfo> CarAbilities { get; set; }

        public List<BankCardInfo> BankCards { get; set; }

        public List<VoucherInfo> Vouchers { get; set; }

        public List<Address> LastAddressTos { get; set; }

        public List<Address> LastAddressFroms { get; set; }

        /// <summary>
        /// Threshold for reusing earlier pickup points; the unit is not stated here.
        /// </summary>
        public int DistanceToReusePickupPoints { get; set; }

        public List<FavouriteLocationInfo> FavouriteLocationInfos { get; set; }

        public CustomerRide.Tariff Tariff { get; set; }

        public string InvitationCode { get; set; }

        public string DispatcherPhoneNumber { get; set; }

        /// <summary>
        /// Interval in seconds between offer refreshes.
        /// </summary>
        public int LightWeightOfferRefreshTimeInSec { get; set; }


        /// <summary>
        /// The expired-card flags come with a ready-made message that the client can show as it is.
        /// </summary>
        public bool IsPrimaryBankCardExpired { get; set; }

        public bool HasExpiredBankCard { get; set; }

        public string HasExpiredBankCardMessage { get; set; }
    }
}
