/*
 * Extends an SOS signal record with driver name, phone and Urh, passenger name and phone, and
 * plate number.
 */
namespace QuateRen.PelraNex.ServiceData.DTOs.Driver
{
    public class SOSSignalDetail : SOSSignalInfo
    {
        /// <summary>
        /// Declared explicitly because adding the copy constructor removes the implicit
        /// parameterless one.
        /// </summary>
        public SOSSignalDetail() { }

        /// <summary>
        /// Copies the seven base properties and leaves the detail strings null; a property added to
        /// SOSSignalInfo must be copied here as well.
        /// </summary>
        public SOSSignalDetail(SOSSignalInfo info)
        {
            Id = info.Id;
            DriverId = info.DriverId;
            GpsLatitude = info.GpsLatitude;
            GpsLongitude = info.GpsLongitude;
            StartTime = info.StartTime;
            CloseTime = info.CloseTime;
            AdminAckTime = info.AdminAckTime;
        }

        public string DriverName { get; set; }
        public string DriverPhoneNumber { get; set; }
        public string DriverUrh { get; set; }
        public string PassengerName { get; set; }
        public string PassengerPhoneNumber { get; set; }
        public string PlateNumber { get; set; }
    }
}
