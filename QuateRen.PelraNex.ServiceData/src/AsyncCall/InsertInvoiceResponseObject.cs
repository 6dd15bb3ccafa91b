using System;

namespace QuateRen.PelraNex.ServiceData.DTOs.AsyncCall
{
    /// <summary>
    /// Aszinkron Szamlabeszuras hívás response objektuma.
    /// </summary>
    [Serializable()]
    public class InsertInvoiceResponseObject
    {
        /// <summary>
        /// SAP.V_INVOICE_HEAD.INVOICE_HEAD_ID
        /// </summary>
        public long InvoiceHeadId { get; set; }

        /// <summary>
        /// SAP.V_INVOICE_HEAD.NUMBER
        /// </summary>
        public string InvoiceNumber { get; set; }
    }
}
