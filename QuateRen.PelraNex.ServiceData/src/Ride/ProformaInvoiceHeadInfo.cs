/*
 * Holds the head of a proforma invoice, with the same fields as InvoiceHeadInfo plus an issuer
 * company id; none of its properties are virtual.
 */
using System;

namespace QuateRen.PelraNex.ServiceData.DTOs.Ride
{
    public class ProformaInvoiceHeadInfo
    {
        public long ProformaInvoiceHeadId { get; set; }

        public DateTime CreationDate { get; set; }

        public double TotalGrossAmount { get; set; }

        public string InvoiceNumber { get; set; }

        public long? DriverId { get; set; }

        public long? CustomerId { get; set; }

        /// <summary>
        /// The issuer company is optional, like the driver, customer and ride ids.
        /// </summary>
        public long? IssuerCompanyId { get; set; }

        public long? RideId { get; set; }

        public DateTime? RideCloseTime { get; set; }

        public InvoiceType InvoiceType { get; set; }
    }
}
