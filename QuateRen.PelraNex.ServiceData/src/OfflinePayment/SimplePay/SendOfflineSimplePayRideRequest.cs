/*
 * Offline SimplePay ride request with a brand id, ride serial number, optional company assignment
 * time, Urh and invoiced sum; it has no data contract attributes.
 */
using System;


namespace QuateRen.PelraNex.ServiceData.DTOs.OfflinePayment.SimplePay
{
    public class SendOfflineSimplePayRideRequest
    {
        public SendOfflineSimplePayRideRequest()
        {
        }
        /// <summary>
        /// Unlike in the cash and B2B requests, the brand id here is a non-nullable long, so it
        /// reads as 0 when unset.
        /// </summary>
        public long TaxiBrandId
        {
            get;
            set;
        }
        public string RideSerialNumber
        {
            get;
            set;
        }
        public DateTime? DriverAssignedToCompanyTime
        {
            get;
            set;
        }
        public string Urh
        {
            get;
            set;
        }
        public double InvoicedSum
        {
            get;
            set;
        }
    }
}
