/*
 * Holds the head of an invoice: its id, creation date, gross total, number, optional driver,
 * customer and ride links, ride close time and InvoiceType.
 */
using System;

namespace QuateRen.PelraNex.ServiceData.DTOs.Ride
{
    public class InvoiceHeadInfo
    {
        public long InvoiceHeadId { get; set; }

        public DateTime CreationDate { get; set; }

        public double TotalGrossAmount { get; set; }

        public virtual string InvoiceNumber { get; set; }

        /// <summary>
        /// The driver, customer and ride ids are nullable, so a head need not point at all three.
        /// </summary>
        public virtual long? DriverId { get; set; }

        public virtual long? CustomerId { get; set; }

        public virtual long? RideId { get; set; }

        public virtual DateTime? RideCloseTime { get; set; }

        public InvoiceType InvoiceType { get; set; }
    }
}
