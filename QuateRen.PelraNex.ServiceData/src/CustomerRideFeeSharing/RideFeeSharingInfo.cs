/*
 * Detail record for one fee-sharing entry: who started it, the ride's dates, from and to
 * addresses, total amount with currency, payment type and GPS path.
 */
using QuateRen.PelraNex.ServiceData.DTOs.Common;
using System;
using System.Collections.Generic;

namespace QuateRen.PelraNex.ServiceData.DTOs.CustomerRideFeeSharing
{
    public class RideFeeSharingInfo
    {
        public long RideFeeSharingId { get; set; }
        public string FeeStartedCustomerPhoneNumber { get; set; }
        public string FeeStartedCustomerName { get; set; }
        public DateTime RideCloseDate { get; set; }
        public Address AddressFrom { get; set; }
        public Address AddressTo { get; set; }
        public DateTime RideAccpetDate { get; set; }
        public DateTime RideArriveDate { get; set; }
        public double RideTotalAmount { get; set; }
        public string RideCurrency { get; set; }
        /// <summary>
        /// The part amount is an int with its own currency string, kept separate from the double
        /// ride total and its currency.
        /// </summary>
        public int PartAmount { get; set; }
        public string PartCurrency { get; set; }
        public PaymentType RidePaymentType { get; set; }
        public List<TimeStampedGpsCoord> RideCoordinates { get; set; }
    }
}
