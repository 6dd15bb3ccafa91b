using System;

namespace QuateRen.PelraNex.ServiceData.DTOs.AsyncCall
{
    /// <summary>
    /// torvitia-os üzenetesnek a küldéséhez szükséges paraméterek.
    /// </summary>
    [Serializable]
    public class InvoiceSenderTo6x6RequestObject
    {
        /// <summary>
        /// Számlabeszúrás hívás ID-ja.
        /// </summary>
        public long InsertInvoiceCallId { get; set; }
    }
}
