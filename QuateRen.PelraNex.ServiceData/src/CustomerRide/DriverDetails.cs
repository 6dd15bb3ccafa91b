/*
 * Plain driver data: identifier, first and last names, profile image, car type and plate number.
 */
using System.Xml.Serialization;

namespace QuateRen.PelraNex.ServiceData.DTOs.CustomerRide
{
    public class DriverDetails
    {
        public long DriverId { get; set; }

        public string FirstName { get; set; }

        public string LastName { get; set; }

        /// <summary>
        /// Raw image bytes; no image format is stored alongside them.
        /// </summary>
        public byte[] ProfileImage { get; set; }

        public string CarType { get; set; }

        public string PlateNumber { get; set; }
    }
}
