/*
 * One stored GPS log entry of a driver: raw and fixed coordinates, the sender's timestamp, creator
 * and creation date, and the driver's live state.
 */
using QuateRen.PelraNex.Data.Common.DriverLiveState;
using System;

namespace QuateRen.PelraNex.ServiceData.DTOs.TaxiDrivers
{
    /// <summary>
    /// A taxis egy tárolt GPS naplóbejegyzésének adatai (pl. a GetDriverLastGpsLog eredménye)
    /// </summary>
    public class DriverGpsLogInfo
    {
        public long CreatedBy { get; set; }
        public DateTime CreationDate { get; set; }
        public long DriverId { get; set; }
        public double Latitude { get; set; }
        public double Longitude { get; set; }
        public DateTime SenderTimestamp { get; set; }
        public DriverLiveState DriverLiveState { get; set; }

        /// <summary>
        /// The fixed coordinates sit beside the raw Latitude and Longitude; all four are
        /// non-nullable and default to 0.
        /// </summary>
        public double FixedLatitude { get; set; }

        public double FixedLongitude { get; set; }
    }
}
