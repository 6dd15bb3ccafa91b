using System;

namespace QuateRen.PelraNex.ServiceData.DTOs.AsyncCall
{
    /// <summary>
    /// Aszinkron PENALTY_REVIEW beszúráshoz szükséges adatstruktúra.
    /// </summary>
    [Serializable]
    public class RideRefusalPenaltyReviewRequestObject : PenaltyReviewRequestObject
    {
        /// <summary>
        /// Utazási ajánlat ID. (RIDE.RIDEID)
        /// </summary>
        public long RideId { get; set; }

        /// <summary>
        /// Visszautasító gépkocsivezető ID. (DRIVER.DRIVERID)
        /// </summary>
        public long DriverId { get; set; }

        /// <summary>
        /// Taxi márka ID.
        /// </summary>
        public long TaxiBrandId { get; set; }

        /// <summary>
        /// Szolgáltatási terület ID.
        /// </summary>
        public long ServiceAreaId { get; set; }
    }
}
