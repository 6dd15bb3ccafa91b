/*
 * Five integer ride settings, whose keys the summary lists under Configuration.RideConfiguration.
 * The class declares no units for any of them, so every reader and writer has to agree on the
 * units outside this type.
 */
namespace QuateRen.PelraNex.ServiceData.DTOs.Configuration {
    /// <summary>
    /// Configuration.RideConfiguration.MinimumRideLength
    /// Configuration.RideConfiguration.MaximumRideTime
    /// Configuration.RideConfiguration.CustomerMapRefreshInterval
    /// Configuration.RideConfiguration.ComplaintsAllowedForTime
    /// Configuration.RideConfiguration.ChatMessageStorageInterval
    /// </summary>

    public class RideConfiguration {

        public int MinimumRideLength { get; set; }

        public int MaximumRideTime { get; set; }

        public int CustomerMapRefreshInterval { get; set; }

        public int ComplaintsAllowedForTime { get; set; }

        public int ChatMessageStorageInterval { get; set; }
    }
}
