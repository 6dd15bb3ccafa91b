/*
 * One complaint case. It holds the complaint id and issuer, the ride serial number, passenger and
 * driver names and contacts, the driver's Urh, the route addresses, the creation time, the payment
 * type and the original and new amounts.
 */
using System;
using QuateRen.PelraNex.ServiceData.DTOs.Common;

namespace QuateRen.PelraNex.ServiceData.DTOs.WorkList
{
    public class ComplainantCase
    {
        public long ComplaintId { get; set; }
        public string RideSerialNumber { get; set; }
        public ComplaintIssuer ComplaintIssuer { get; set; }
        public string PassengerPhoneNumber { get; set; }
        public string PassengerFirstName { get; set; }
        public string PassengerLastName { get; set; }
        public string AddressFrom { get; set; }
        public string AddressTo { get; set; }
        public DateTime CreateTime { get; set; }
        public string Urh { get; set; }
        public string DriverEmailAddress { get; set; }
        public string DriverFirstName { get; set; }
        public string DriverLastName { get; set; }
        public PaymentType PaymentType { get; set; }
        /// <summary>
        /// The two amounts sit side by side, so the change is NewAmount minus OriginalAmount. For
        /// example, 20.0 and 15.5 give -4.5.
        /// </summary>
        public double OriginalAmount { get; set; }
        public double NewAmount { get; set; }
    }
}
