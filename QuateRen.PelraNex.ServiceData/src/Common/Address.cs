/*
 * Postal address fields plus a nullable Area, GPS coordinates, a name and a country code.
 */
using QuateRen.PelraNex.ServiceData.DTOs.PointOfInterest;

namespace QuateRen.PelraNex.ServiceData.DTOs.Common
{
    public class Address
    {
        public string Country { get; set; }

        public string ZipCode { get; set; }

        public int? Area { get; set; }

        public string City { get; set; }

        public string Street { get; set; }

        public string Number { get; set; }

        public GPSCoord Coordinates { get; set; }

        public string Name { get; set; }

        public string CountryCode { get; set; }

        /// <summary>
        /// Joins only zip code, city, street and number, so zip "Z", city "C", street "S", number
        /// "N" give "Z C, S N"; null parts become empty, and Country, Area, Name, CountryCode and
        /// Coordinates are left out.
        /// </summary>
        public override string ToString()
        {
            return ZipCode + " " + City + ", " + Street + " " + Number;
        }
    }
}
