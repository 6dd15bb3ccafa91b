/*
 * Holds a received SimplePay live update callback as raw strings, with the order reference and the
 * receive date.
 */
using System;

namespace QuateRen.PelraNex.ServiceData.DTOs.AsyncCall
{
    public class SetLiveUpdateCallbackReceivedOnSimplePayTransactionRequestObject
    {
        public string OrderRef { get; set; }
        public string RC { get; set; }
        public string RT { get; set; }
        /// <summary>
        /// The leading underscore is needed because a C# identifier cannot start with a digit.
        /// </summary>
        public string _3DSECURE { get; set; }
        public string PayRefNo { get; set; }
        public string Control { get; set; }
        public string RequestedURL { get; set; }
        public string BankAuthDate { get; set; }
        public DateTime ReceiveDate { get; set; }
    }
}
