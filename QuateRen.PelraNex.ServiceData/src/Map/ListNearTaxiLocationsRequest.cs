/*
 * Request on the shared request base that carries a single latitude and longitude point, which is
 * the position the nearby taxi listing is asked for.
 */
using QuateRen.PelraNex.Common.CommunicationBase;


namespace QuateRen.PelraNex.ServiceData.DTOs.Map
{
    public class ListNearTaxiLocationsRequest : RequestBase
    {
        public ListNearTaxiLocationsRequest()
        {
        }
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
    }
}
