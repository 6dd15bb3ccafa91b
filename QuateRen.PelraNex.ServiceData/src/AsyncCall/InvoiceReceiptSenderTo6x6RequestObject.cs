using System;

namespace QuateRen.PelraNex.ServiceData.DTOs.AsyncCall
{
    /// <summary>
    /// torvitia-os üzenetesnek a küldéséhez szükséges paraméterek.
    /// </summary>
    [Serializable]
    public class InvoiceReceiptSenderTo6x6RequestObject
    {
        /// <summary>
        /// Az utazás ID-ja.
        /// </summary>
        public long RideId { get; set; }
    }
}
