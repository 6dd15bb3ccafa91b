/*
 * Driver-side settings, nearly all integers. Only DriverAlmostDone states its unit (minutes), and
 * DriverAlmostAtPickupInMeter names meters.
 */
namespace QuateRen.PelraNex.ServiceData.DTOs.Configuration {
    public class TaxiDriverConfiguration {

        public int DriverAlmostAtPickupInMeter { get; set; }

        /// <summary>
        /// In minutes
        /// </summary>
        public int DriverAlmostDone { get; set; }

        public int RideAcceptanceTime { get; set; }

        public int DriverGpsRefreshRate { get; set; }

        public int MapZoomRate { get; set; }


        public int DriverRatingCalculationDayRange { get; set; }

        public int AcceptableRefusalPercent { get; set; }


        /// <summary>
        /// A single string rather than a list, so several distances have to be packed into this
        /// text and parsed back out.
        /// </summary>
        public string AvailablePickUpDistances { get; set; }


        public int RevertBoardCustomerInterval { get; set; }
    }
}
