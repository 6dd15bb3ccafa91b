/*
 * Holds the accounting breakdown of one ride's fare into a company commission and a driver share,
 * with pickup and destination addresses and the payment type.
 */
using System;
using QuateRen.PelraNex.ServiceData.DTOs.Common;

namespace QuateRen.PelraNex.ServiceData.DTOs.Driver.Accounting
{
    public class RideAccountingInfo
    {
        public string RideSerialNumber { get; set; }
        public DateTime RideAcceptTime { get; set; }
        public Address PickupAddress { get; set; }
        public Address DestinationAddress { get; set; }
        public PaymentType PaymentType { get; set; }
        public double Fare { get; set; }
        public string Currency { get; set; }
        /// <summary>
        /// A whole-number percentage; the commission and driver amounts beside it are separate
        /// fields, and nothing here derives one from another.
        /// </summary>
        public int ComissionToCompanyPercentage { get; set; }
        public double ComissionToCompanyAmount { get; set; }
        public double DriverAmount { get; set; }
    }
}
