/*
 * Flat record of one failed B2B payment. It holds the work-list and Kpi data with notes, the ride
 * serial number, an optional dispatcher id, passenger and driver names and contacts, the from and
 * to addresses split into parts, the creation date, and the partner, asset, cost center, division
 * and optional total sum.
 */
using System;

namespace QuateRen.PelraNex.ServiceData.DTOs.WorkList
{
    public class FailedB2BPaymentInfo
    {
        public long WorkListId { get; set; }
        public string KpiName { get; set; }
        /// <summary>
        /// KpiParticipant is a plain int here, whereas KpiResultInfo uses a KpiParticipant type
        /// under the same name.
        /// </summary>
        public int KpiParticipant { get; set; }
        public string Notes { get; set; }

        public string RideSerialNumber { get; set; }
        /// <summary>
        /// The dispatcher id is a nullable int, so an entry need not name a dispatcher.
        /// </summary>
        public int? DispatcherId { get; set; }
        public string PassengerLastName { get; set; }
        public string PassengerFirstName { get; set; }
        public string PassengerPhoneNumber { get; set; }
        public string DriverLastName { get; set; }
        public string DriverFirstName { get; set; }
        public string DriverEmailAddress { get; set; }
        public string DriverUrh { get; set; }
        public string AddressFromCountryCode { get; set; }
        public string AddressFromZipCode { get; set; }
        public string AddressFromCity { get; set; }
        public string AddressFromStreet { get; set; }
        public string AddressToCountryCode { get; set; }
        public string AddressToZipCode { get; set; }
        public string AddressToCity { get; set; }
        public string AddressToStreet { get; set; }
        public DateTime CreationDate { get; set; }

        public string PartnerName { get; set; }
        public string B2BPaymentAsset { get; set; }
        public string CostCenterName { get; set; }
        public string DivisionName { get; set; }
        /// <summary>
        /// The total sum is nullable, unlike the non-null TotalSum in B2BPaymentData, so a missing
        /// sum stays null.
        /// </summary>
        public double? TotalSum { get; set; }
    }
}
