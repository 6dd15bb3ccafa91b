using System;

namespace QuateRen.PelraNex.ServiceData.DTOs.AsyncCall
{
    /// <summary>
    /// Request paraméterek offline fizetéskor kiállított számlák szinkronizálásához.
    /// </summary>
    [Serializable]
    [Obsolete("Offline fizetéskor kiállított számlák szinkronizálására való, de csak addig amíg nincs kiközösítve, hogy minden kiállított számla automatikusan szinkronizálódjon át SAP felé.")]
    public class SAPOfflinePaymentInvoiceSynchronizationRequestObject
    {
        /// <summary>
        /// Url of host that processes the request (host/iis-servicepath).
        /// </summary>
        public string DestinationUrl { get; set; }

        /// <summary>
        /// Invoice head ID.
        /// </summary>
        public long InvoiceHeadId { get; set; } 
    }
}
