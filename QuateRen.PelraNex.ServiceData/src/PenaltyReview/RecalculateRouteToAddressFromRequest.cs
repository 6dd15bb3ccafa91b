using QuateRen.PelraNex.ServiceData.DTOs.Common;

namespace QuateRen.PelraNex.ServiceData.DTOs.PenaltyReview
{
    /// <summary>
    /// Egy eladott telefonos hálozati büntetés, "fizikai" idejét
    /// a felvételi cím és a büntetés leütéséhez tartozó sofőri koordináta pár segítségével ellenőrző service hívás inputja.
    /// </summary>
    public class RecalculateRouteToAddressFromRequest
    {
        /// <summary>
        /// A felvételi cím GPS koordinátái.
        /// </summary>
        public GPSCoord AddressFromPosition { get; set; }

        /// <summary>
        /// A widesofos lekérdezés pillanatban regisztrált sofőr koordináták
        /// a még fennálló eladott fuvarfeladó biztonságos GPS használatához.
        /// </summary>
        public GPSCoord DriverPosition { get; set; }

        /// <summary>
        /// Tájékoztató adat a sofőr és a fuvarfeladó helye közötti távolságról (másodpercben).
        /// </summary>
        public int DistanceInSeconds { get; set; }

        /// <summary>
        /// Tájékoztató adat a sofőr és a fuvarfeladó helye közötti távolságról (méterben).
        /// </summary>
        public int DistanceInMeters { get; set; }

        /// <summary>
        /// Call center (teleray), amelyen a büntetés le lett ütve.
        /// </summary>
        public long TaxiBrandId { get; set; }

        /// <summary>
        /// Üzemeltetési terület, amelyen a büntetés le lett ütve.
        /// </summary>
        public long ServiceAreaId { get; set; }
    }
}
