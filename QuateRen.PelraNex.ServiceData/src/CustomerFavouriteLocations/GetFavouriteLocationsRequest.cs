/*
 * Asks for the customer's favourite locations. It takes no parameters, and its constructor is
 * empty.
 */
using QuateRen.PelraNex.Common.CommunicationBase;
using QuateRen.PelraNex.ServiceData.DTOs.Common;


namespace QuateRen.PelraNex.ServiceData.DTOs.CustomerFavouriteLocations {
    public class GetFavouriteLocationsRequest : RequestBase {

        public GetFavouriteLocationsRequest() {

        }
    }
}
