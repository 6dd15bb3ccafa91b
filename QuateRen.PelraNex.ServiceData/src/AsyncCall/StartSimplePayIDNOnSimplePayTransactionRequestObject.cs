/*
 * Serializable input naming one SimplePay transaction by id.
 */
using System;

namespace QuateRen.PelraNex.ServiceData.DTOs.AsyncCall
{
    [Serializable]
    public class StartSimplePayIDNOnSimplePayTransactionRequestObject
    {
        public long SimplePayTransactionID { get; set; }
    }
}
