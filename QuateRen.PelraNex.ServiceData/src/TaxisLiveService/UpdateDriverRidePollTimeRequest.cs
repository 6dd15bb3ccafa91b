using System.Runtime.Serialization;

namespace QuateRen.PelraNex.ServiceData.DTOs.TaxisLiveService
{
    /// <summary>
    /// Az UpdateDriverRidePollTime TaxisLiveService végpont bemenő paramétere
    /// </summary>
    [DataContract]
    public class UpdateDriverRidePollTimeRequest
    {
        /// <summary>
        /// Az utazás azonosítója
        /// </summary>
        [DataMember]
        public long RideId { get; set; }

        /// <summary>
        /// A taxis azonosítója
        /// </summary>
        [DataMember]
        public long DriverId { get; set; }
    }
}
