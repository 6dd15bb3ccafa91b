/*
 * Result of a ride order: minimal ride details, bank cards with debit balance flags, an SP error
 * flag, an optional failure reason and the serial number.
 */
using QuateRen.PelraNex.Common.CommunicationBase;
using QuateRen.PelraNex.ServiceData.DTOs.CustomerSimplePay;
using QuateRen.PelraNex.ServiceData.DTOs.RideTransfer6x6.Enums;
using System;
using System.Collections.Generic;

namespace QuateRen.PelraNex.ServiceData.DTOs.CustomerRide
{
    public class RideOrderResponse : ResponseBase
    {
        public RideDetailsMinimal RideDetails { get; set; }

        public List<DebitedCustomerBankCard> CustomerCards { get; set; }

        public Boolean ISSPError { get; set; }

        public RideOrderFailedReason? OrderFailedReason { get; set; }

        /// <summary>
        /// The serial number is carried both here and inside RideDetails.
        /// </summary>
        public string RideSerialNumber { get; set; }
    }
}
