using QuateRen.PelraNex.Data.Common.DriverLiveState;
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace QuateRen.PelraNex.ServiceData.DTOs.TaxisLiveService
{
    /// <summary>
    /// Az UpdateDriverHistory TaxisLiveService végpont bemenő paramétere
    /// </summary>
    [DataContract]
    public class UpdateDriverHistoryRequest
    {
        /// <summary>
        /// A módosított taxi sofőr egyedi azonosítója
        /// </summary>
        [DataMember]
        public long DriverId { get; set; }
        /// <summary>
        /// A taxis szélességi GPS koordinátája
        /// </summary>
        [DataMember]
        public double Latitude { get; set; }
        /// <summary>
        /// A taxis hosszúsági GPS koordinátája
        /// </summary>
        [DataMember]
        public double Longitude { get; set; }
        /// <summary>
        /// A taxis-meghívó program állapota
        /// </summary>
        [DataMember]
        public DriverLiveState DriverLiveState { get; set; }
        /// <summary>
        /// A küldő oldali időbélyeg
        /// </summary>
        [DataMember]
        public DateTime SenderTimeStamp { get; set; }
        /// <summary>
        /// Null when the sender gives no value, so the receiver can tell an omitted flag from an
        /// explicit false.
        /// </summary>
        [DataMember]
        public bool? HasMoreRide { get; set; }
        /// <summary>
        /// Null means the sender did not set a radius in this update; a value is in meters, as the
        /// name says.
        /// </summary>
        [DataMember]
        public int? RideAccepRadiusMeter { get; set; }

        /// <summary>
        /// Car ability id - setting value pairs that the driver specified as a quick setting.
        /// </summary>
        [DataMember]
        public Dictionary<long, bool> QuickSettingsAbility { get; set; }
    }
}
