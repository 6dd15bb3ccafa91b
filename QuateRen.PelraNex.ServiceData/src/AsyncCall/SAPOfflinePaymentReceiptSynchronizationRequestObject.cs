using System;

namespace QuateRen.PelraNex.ServiceData.DTOs.AsyncCall
{
    /// <summary>
    /// Request paraméterek offline fizetéskor kiállított recepitek szinkronizálásához.
    /// </summary>
    [Serializable]
    [Obsolete("Offline fizetéskor kiállított receiptek szinkronizálására való, de valószínűleg ki lesz közösítve, hogy minden kiállított receipt automatikusan szinkronizálódjon át SAP felé.")]
    public class SAPOfflinePaymentReceiptSynchronizationRequestObject
    {
        /// <summary>
        /// Url of host that processes the request (host/iis-servicepath).
        /// </summary>
        public string DestinationUrl { get; set; }

        /// <summary>
        /// Receipt head ID.
        /// </summary>
        public long ReceiptHeadId { get; set; }
    }
}
