/*
 * Passenger details returned after acceptance: name, phone number, customer comment and an
 * optional pickup estimate.
 */
namespace QuateRen.PelraNex.ServiceData.DTOs.DriverOrder
{
    public class AcceptedRideInfo
    {
        public string PassengerLastName { get; set; }

        public string PassengerFirstName { get; set; }

        public string PassengerPhoneNumber { get; set; }

        /// <summary>
        /// Whole seconds, and null when no estimate is given.
        /// </summary>
        public int? EstimatedPickupDurationInSeconds { get; set; }

        public string CustomerComment { get; set; }
    }
}
