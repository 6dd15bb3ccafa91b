/*
 * A saved location belonging to one customer: custom name, address, owner id and location type. Id
 * is nullable, so a new location can be sent without one.
 */
using QuateRen.PelraNex.ServiceData.DTOs.Common;


namespace QuateRen.PelraNex.ServiceData.DTOs.CustomerFavouriteLocations {

    public class FavouriteLocationInfo {

        public long? Id { get; set; }

        public string CustomName { get; set; }

        public Address Address { get; set; }

        public long CustomerId { get; set; }

        public FavouriteLocationType FavouriteLocationType { set; get; }
    }
}
