using System.Runtime.Serialization;

namespace QuateRen.PelraNex.ServiceData.DTOs.RideTransfer6x6
{
    /// <summary>
    /// Asks for penalties not yet settled for a driver.
    /// </summary>
    [DataContract]
    public class GetUnaccountedPenaltiesRequest
    {
        /// <summary>
        /// The driver whose unsettled penalties are requested.
        /// </summary>
        [DataMember]
        public int? Legacy6x6DriverId { get; set; }
    }
}
