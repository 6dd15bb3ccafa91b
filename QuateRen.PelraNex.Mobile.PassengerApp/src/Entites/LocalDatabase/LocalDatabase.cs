/*
 * Defines three row types stored through the SQLite library: saved favourite places, ride ratings
 * and vouchers, each keyed by an auto-incremented local integer. FavouritePlaceLite flattens a UI
 * address and its coordinates into plain columns and stores the place type as an int. RatingLite
 * packs its list of chosen predefined text ids into one comma-separated string so the list fits a
 * single text column.
 */
using QuateRen.PelraNex.Mobile.Common.Entities.ApiResponses;
using SQLite;
using QuateRen.PelraNex.ServiceData.DTOs.CustomerRide;
using static QuateRen.PelraNex.Mobile.Common.Entities.CommonMobileEnumValues;
using QuateRen.PelraNex.ServiceData.DTOs.CustomerBillingData;
using QuateRen.PelraNex.ServiceData.DTOs.CustomerVoucher;
using QuateRen.PelraNex.ServiceData.DTOs.Common;

namespace QuateRen.PelraNex.Mobile.PassengerApp.Entites.LocalDatabase
{
    public class FavouritePlaceLite
    {
        /// <summary>
        /// The parameterless constructor lets the SQLite library create instances when it reads
        /// rows back.
        /// </summary>
        public FavouritePlaceLite()
        {
        }

        /// <summary>
        /// Copies every address field into flat columns, so address, its Address and its
        /// Coordinates must all be non-null or this throws. ID and ServerID are left at zero.
        /// </summary>
        public FavouritePlaceLite(Common.Entities.CommonMobileEnumValues.FavouritePlaceType type, UIAddress address)
        {
            // The enum is stored as its integer value, so reading it back needs a cast to
            // FavouritePlaceType.
            Type = (int)type;

            ClientCustomName = address.ClientCustomName;
            AddressName = address.Address.Name;
            Country = address.Address.Country;
            ZipCode = address.Address.ZipCode;
            Area = address.Address.Area;
            City = address.Address.City;
            Street = address.Address.Street;
            Number = address.Address.Number;
            Latitude = address.Address.Coordinates.Latitude;
            Longitude = address.Address.Coordinates.Longitude;
        }

        [PrimaryKey, AutoIncrement]
        public int ID { get; set; }
        public long ServerID { get; set; }
        public int Type { get; set; }

        public string ClientCustomName { get; set; }
        public string AddressName { get; set; }
        public string Country { get; set; }
        public string ZipCode { get; set; }
        public int? Area { get; set; }
        public string City { get; set; }
        public string Street { get; set; }
        public string Number { get; set; }
        public double Latitude { get; set; }
        public double Longitude { get; set; }
    }

    public class RatingLite
    {
        public RatingLite()
        {
        }

        public RatingLite(long rideId, int? driverRating, int? carRating, IEnumerable<long> predefinedTextIds, string commentary, DateTime created)
        {
            DriverRating = driverRating;
            CarRating = carRating;
            // A null or empty id list becomes null, while ids 3 and 7 become "3,7".
            SelectedPredefinedTextIds = predefinedTextIds != null && predefinedTextIds.Any() ? string.Join(",", predefinedTextIds.Select(y => y.ToString())) : null;
            Commentary = commentary;
            Created = created;
            RideId = rideId;
        }

        [PrimaryKey, AutoIncrement]
        public int ID { get; set; }
        public long RideId { get; set; }
        public int? DriverRating { get; set; }
        public int? CarRating { get; set; }
        public string? SelectedPredefinedTextIds { get; set; }
        public string? Commentary { get; set; }
        public DateTime Created { get; set; }
        /// <summary>
        /// The constructor does not set this value, so new ratings start with null here.
        /// </summary>
        public DateTime? SyncedWithServer { get; set; }
    }

    public class VoucherLite
    {
        [PrimaryKey, AutoIncrement]
        public int LocalID { get; set; }
        public long ServerID { get; set; }
        public virtual double Amount { get; set; }
        public string Currency { get; set; }
        public bool IsPrimary { get; set; }
        public string Name { get; set; }

        public DateTime ExpDate { get; set; }
    }
}
