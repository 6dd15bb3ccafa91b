using System;

namespace QuateRen.PelraNex.ServiceData.DTOs.AsyncCall
{
    /// <summary>
    /// Aszinkron SAP adatbetöltési hívás request objektuma.
    /// </summary>
    [Serializable]
    public class SAPSynchronizationRequestObject
    {
        /// <summary>
        /// Gépkocsivezető adatainak betöltéséhez DRIVER(DRIVERID).
        /// </summary>
        public long? DriverId { get; set; }

        /// <summary>
        /// Cégadatok betöltéséhez CUSTOMERCOMPANY(CUST_COMPANY_ID).
        /// </summary>
        public long? CompanyId { get; set; }

        /// <summary>
        /// Teljesített fuvarhoz tartozó adatok betöltéséhez RIDE(RIDEID).
        /// </summary>
        public long? RideId { get; set; }

        /// <summary>
        /// Url of host that processes the request (host/iis-servicepath).
        /// </summary>
        public string DestinationUrl { get; set; }

        /// <summary>
        /// Büntetés számla fejadatainak betöltéséhez SAP.V_INVOICE_HEAD (INVOICE_HEAD_ID)
        /// </summary>
        public long? PenaltyInvoiceHeadId { get; set; }

        /// <summary>
        /// Receipt SAP-ba hívott fejadatainak betöltéséhez SAP.V_RECEIPT_HEAD (RECEIPT_HEAD_ID)
        /// </summary>
        public long? ReceiptHeadId { get; set; }
    }
}
