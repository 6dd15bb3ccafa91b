using System;

namespace QuateRen.PelraNex.ServiceData.DTOs.AsyncCall
{
    /// <summary>
    /// Nav-os üzenetesnek a küldéséhez szükséges paraméterek.
    /// </summary>
    [Serializable]
    public class InvoiceSenderToNavRequestObject
    {
        /// <summary>
        /// SAP.V_INVOICE_HEAD.INSERT_CALL_ID
        /// </summary>
        public long InsertInvoiceCallId { get; set; }
    }
}
