/*
 * Extends Address with an AddressType value, so each autocomplete entry carries its kind next to
 * the address fields.
 */
using static QuateRen.PelraNex.Mobile.PassengerApp.Entites.PassengerAppEnumValues;
using QuateRen.PelraNex.ServiceData.DTOs.Common;

namespace QuateRen.PelraNex.Mobile.PassengerApp.Entites
{
    public class AddressSelectorAutoCompleteItem:Address
    {
        public AddressType Type { get; set; }
    }
}
