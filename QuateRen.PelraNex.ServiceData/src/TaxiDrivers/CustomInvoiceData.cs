using System;
using System.Collections.Generic;

namespace QuateRen.PelraNex.ServiceData.DTOs.TaxiDrivers
{
    /// <summary>
    /// Egyedi számla adatai
    /// </summary>
    public class CustomInvoiceData
    {
        /// <summary>
        /// Összevont üzem azonosítója
        /// </summary>
        public long TaxiBrandId { get; set; }

        /// <summary>
        /// Szolgáltatási terület azonosítója
        /// </summary>
        public long ServiceAreaId { get; set; }

        /// <summary>
        /// Taxis azonosítója
        /// </summary>
        public long DriverId { get; set; }

        /// <summary>
        /// Számla tételei
        /// </summary>
        public List<CustomInvoiceRowData> InvoiceItems { get; set; }

        /// <summary>
        /// Számla címe
        /// </summary>
        public string InvoiceTitle { get; set; }

        /// <summary>
        /// Számla kiállításának napja
        /// </summary>
        public DateTime IssueDate { get; set; }

        /// <summary>
        /// Számla esedékessége
        /// </summary>
        public DateTime DueDate { get; set; }

        /// <summary>
        /// Teljesítés dátuma
        /// </summary>
        public DateTime FulfillmentDate { get; set; }

        /// <summary>
        /// Megjegyzés
        /// </summary>
        public string Notes { get; set; }

        /// <summary>
        /// Fizetési mód
        /// </summary>
        public InvoicePaymentMethod PaymentMethod { get; set; }

    }
}
