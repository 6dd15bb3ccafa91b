/*
 * Holds one past ride for a list: both addresses, serial number, travel time, payment mode, fare
 * and two status flags. Its display strings are derived from these fields on each read.
 */
using QuateRen.PelraNex.Mobile.Common.Entities;
using QuateRen.PelraNex.Mobile.Common.UIHelpers;
using QuateRen.PelraNex.ServiceData.DTOs;
using QuateRen.PelraNex.ServiceData.DTOs.Common;

namespace QuateRen.PelraNex.Mobile.PassengerApp.Entites
{
    public class PreviousRideElement 
    {
        public Address FromAddress { get; set; }
        public string FromAddressString => AddressHelper.GetAreaAndStreetAndNumberString(FromAddress);
        public Address ToAddress { get; set; }
        public string ToAddressString => AddressHelper.GetAreaAndStreetAndNumberString(ToAddress);
        public string RideSerialNumber { get; set; }
        public DateTime TravelTime { get; set; }
        /// <summary>
        /// ToLocalTime leaves a Local time unchanged and treats an Unspecified one as UTC. The
        /// pattern gives year, month and day, each followed by a dot.
        /// </summary>
        public string TravelTimeString => TravelTime.ToLocalTime().ToString("yyyy. MM. dd.");
        public CommonMobileEnumValues.PaymentModeType PaymentMode { get; set; }
        public double FareValue { get; set; }
        public string FareCurrency { get; set; }
        public bool IsUnpaidRide { get; set; }
        public bool HasOpenedLuggageCase { get; set; }
    }
}
