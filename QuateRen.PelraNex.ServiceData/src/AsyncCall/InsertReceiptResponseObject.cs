using System;

namespace QuateRen.PelraNex.ServiceData.DTOs.AsyncCall
{
    /// <summary>
    /// Aszinkron InsertReceipt hívás response objektuma.
    /// </summary>
    [Serializable()]
    public class InsertReceiptResponseObject
    {
        /// <summary>
        /// SAP.V_RECEIPT_HEAD.RECEIPT_HEAD_ID
        /// </summary>
        public long ReceiptHeadId { get; set; }

        /// <summary>
        /// SAP.V_RECEIPT_HEAD.NUMBER
        /// </summary>
        public string ReceiptNumber { get; set; }
    }
}
