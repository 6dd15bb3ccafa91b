namespace QuateRen.PelraNex.ServiceData.DTOs.PointOfInterest
{
    /// <summary>
    /// Pont példány információi.
    /// </summary>
    public class PointOfInterestInfo
    {
        /// <summary>
        /// Pont azonosítója.
        /// </summary>
        public long Id { get; set; }
        /// <summary>
        /// Pont neve.
        /// </summary>
        public string Name { get; set; }
        /// <summary>
        /// Pont szélességi koordinátája.
        /// </summary>
        public double GPSLatitude { get; set; }
        /// <summary>
        /// Pont hosszúsági koordinátája.
        /// </summary>
        public double GPSLongitude { get; set; }
        /// <summary>
        /// Pont körvonalának poligon lista formátumban.
        /// </summary>
        public string Polygon { get; set; }
        /// <summary>
        /// Pont szülőjének pont azonosítója.
        /// </summary>
        public long? ParentPOIId { get; set; }
    }
}
