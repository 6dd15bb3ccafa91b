/*
 * Wraps a server Address with an optional service area id, point of interest id and custom name,
 * and derives display strings from them. Every constructor that takes an address ends in the
 * (Address, serviceAreaId) constructor, and ToAddressServiceArea flattens the wrapper back into
 * one service-area DTO.
 */
using QuateRen.PelraNex.Mobile.Common.Managers;
using QuateRen.PelraNex.Mobile.Common.UIHelpers;
using QuateRen.PelraNex.ServiceData.DTOs.Common;
using QuateRen.PelraNex.ServiceData.DTOs.PointOfInterest;

namespace QuateRen.PelraNex.Mobile.PassengerApp.Entites
{
    public class UIAddress
    {
        public UIAddress()
        {
        }

        /// <summary>
        /// Builds the Address from the loose fields, with serverName going to Address.Name;
        /// CountryCode is not set, so it keeps its default value.
        /// </summary>
        public UIAddress(string country, string? zipCode, int? area, string city, string street, string number, GPSCoord? coordinates, string serverName, long? serviceAreaId) : this(new Address { Country = country, Area = area, City = city, Coordinates = coordinates, Name = serverName, Number = number, Street = street, ZipCode = zipCode }, serviceAreaId)
        { 
        }

        public AddressServiceArea ToAddressServiceArea()
        {
            // Needs a non-null Address, because each of its fields is read without a null check.
            // The point of interest array is copied into a new list, and a null array stays null.
            return new AddressServiceArea()
            {
                Area = Address.Area,
                ServiceAreaId = ServiceAreaId,
                City = Address.City,
                Coordinates = Address.Coordinates,
                Country = Address.Country,
                CountryCode = Address.CountryCode,
                ZipCode = Address.ZipCode,
                Name = Address.Name,
                Number = Address.Number,
                Street = Address.Street,
                PointOfInterestId = PointOfInterestId,
                PointOfInterestInfos = PointOfInterests?.ToList(),
            };
        }

        public UIAddress(Address address, long? serviceAreaId = null)
        {
            this.Address = address;
            this.ServiceAreaId = serviceAreaId;
        }

        public UIAddress(Address address, long? servicerAreaId, long pointOfInterestId) : this(address, servicerAreaId)
        {
            this.PointOfInterestId = pointOfInterestId;
        }

        public UIAddress(Address address, long? serviceAreaId, string clientCustomName) : this(address, serviceAreaId)
        {
            ClientCustomName = clientCustomName;
        }

        public Address Address { get; set; }
        public string ClientCustomName { get; set; }

        public long? PointOfInterestId { get; set; }
        public long? ServiceAreaId { get; set; }

        /// <summary>
        /// Picks the first non-blank value of ClientCustomName and Address.Name, and otherwise
        /// falls back to the helper's area, street and number string.
        /// </summary>
        public string DisplayName => !string.IsNullOrWhiteSpace(ClientCustomName) ? ClientCustomName :
                                                                    (!string.IsNullOrWhiteSpace(Address?.Name) ? Address?.Name :
                                                                        AddressHelper.GetAreaAndStreetAndNumberString(Address));

        public string DisplayAddressString => AddressHelper.GetAreaAndStreetAndNumberString(Address);

        /// <summary>
        /// Uses the same order as DisplayName, but ends in street and number joined by a space and
        /// trimmed. A missing number leaves just the street, and a null Address gives an empty
        /// string.
        /// </summary>
        public string ShortDisplayName     => !string.IsNullOrWhiteSpace(ClientCustomName) ? ClientCustomName 
                                                                    : (!string.IsNullOrWhiteSpace(Address?.Name) ? Address?.Name 
                                                                        : (Address?.Street + " " + Address?.Number)?.Trim());
        public PointOfInterestInfo[] PointOfInterests { get; set; }
    }
}
