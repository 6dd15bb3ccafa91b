/*
 * Holds one driver's id together with a latitude and a longitude, both plain doubles, so the
 * driver can be placed on a map.
 */
namespace QuateRen.PelraNex.ServiceData.DTOs.Map
{
    public class DriverInfoForMap
    {
        public double Latitude
        {
            get;
            set;
        }
        public double Longitude
        {
            get;
            set;
        }
        public long DriverId
        {
            get;
            set;
        }
    }
}
