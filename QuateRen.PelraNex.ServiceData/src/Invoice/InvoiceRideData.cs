/*
 * Holds an optional ride close time, an optional integer payment type code and extra data as a
 * string.
 */
using System;

namespace QuateRen.PelraNex.ServiceData.DTOs.Invoice
{
    public class InvoiceRideData
    {
        public DateTime? RideCloseTime { get; set; }
        public int? RidePaymentType { get; set; }
        public string AdditionalData { get; set; }
    }
}
