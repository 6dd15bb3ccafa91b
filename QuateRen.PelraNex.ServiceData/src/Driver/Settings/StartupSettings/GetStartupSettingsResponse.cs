/*
 * Returns the startup settings as integers whose unit is named in each property: poll intervals in
 * seconds, distances and map zoom in meters, log storage in minutes, speech sampling in
 * milliseconds.
 */
using System.Collections.Generic;
using QuateRen.PelraNex.Common.CommunicationBase;

namespace QuateRen.PelraNex.ServiceData.DTOs.Driver.Settings.StartupSettings
{
    public class GetStartupSettingsResponse : ResponseBase
    {
        public int RidePollIntervalInSeconds { get; set; }

        public int NearbyDriversPollIntervalInSeconds { get; set; }

        public int GpsLogPollIntervalInSeconds { get; set; }

        /// <summary>
        /// A list of distance choices rather than a single value, and its unit is not named.
        /// </summary>
        public List<int> AvailablePickupDistances { get; set; }

        public int MaximumDurationBeforeEstimatedPickupTimeInSeconds { get; set; }

        public int RevertBoardCustomerIntervalInSeconds { get; set; }

        public int AlmostThereAtPickupInMeters { get; set; }

        public int NearbyDriversMapZoomRateInMeters { get; set; }

        public int UILogStorageTimeInMinutes { get; set; }

        public int DriverStatePollIntervalInSeconds { get; set; }
        
        /// <summary>
        /// Named without a unit, unlike most members here.
        /// </summary>
        public int MinimumOrderFee { get; set; }
        
        public int MaxAddressSpeechRecordingDurationInSeconds { get; set; }

        public int AddressSpeechSilenceDetectionPercentage { get; set; }
        
        public int AddressSpeechSampleForSilenceDetectionInMilliseconds { get; set; }
    }
}
