/*
 * Wraps a previously ordered address for display; both strings are recomputed on each read by
 * AddressHelper from the wrapped address, one as the primary line and one as the secondary line.
 */
using QuateRen.PelraNex.Mobile.Common.UIHelpers;
using QuateRen.PelraNex.ServiceData.DTOs.Common;

namespace QuateRen.PelraNex.Mobile.PassengerApp.Entites
{
    public class LastOrderedAddressItem
    {

        public LastOrderedAddressItem(Address address)
        {
            Address = address;
        }

        #region Public Properties

        /// <summary>
        /// Private setter: only the constructor assigns the address.
        /// </summary>
        public Address Address { get; private set; }

        public string PrimaryAddressString
        {
            get
            {
                return AddressHelper.GetAreaAndStreetAndNumberString(Address);
            }
        }

        public string SecondaryAddressString
        {
            get
            {
                return AddressHelper.GetCityAndCountryString(Address);
            }
        }

        #endregion
    }
}
