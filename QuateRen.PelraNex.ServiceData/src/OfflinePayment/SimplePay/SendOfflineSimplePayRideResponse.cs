/*
 * Reply to an offline SimplePay ride with a result value, a message and a read-only list of
 * financial operation initiations; it has no data contract attributes.
 */
using System.Collections.Generic;


namespace QuateRen.PelraNex.ServiceData.DTOs.OfflinePayment.SimplePay
{
    public class SendOfflineSimplePayRideResponse
    {
        public SendOfflineSimplePayRideResponse()
        {
        }
        public SendOfflineSimplePayRideResult Result
        {
            get;
            set;
        }
        public string Message
        {
            get;
            set;
        }
        /// <summary>
        /// The list stays null until it is set, and receivers cannot add items to it through this
        /// read-only type.
        /// </summary>
        public IReadOnlyList<FinancialOperationInitiation> FinancialOperationInitiations
        {
            get;
            set;
        }
    }
}
