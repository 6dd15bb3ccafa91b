/*
 * Data contract reply to an offline cash ride, shaped like the B2B reply: a result value, a
 * message and a read-only list of financial operation initiations.
 */
using System.Collections.Generic;
using System.Runtime.Serialization;


namespace QuateRen.PelraNex.ServiceData.DTOs.OfflinePayment.Cash
{
    [DataContract]
    public class SendOfflineCashRideResponse
    {
        public SendOfflineCashRideResponse()
        {
        }
        [DataMember]
        public SendOfflineCashRideResult Result
        {
            get;
            set;
        }
        [DataMember]
        public string Message
        {
            get;
            set;
        }
        /// <summary>
        /// The list stays null until it is set, and receivers can tell a null list apart from an
        /// empty one.
        /// </summary>
        [DataMember]
        public IReadOnlyList<FinancialOperationInitiation> FinancialOperationInitiations
        {
            get;
            set;
        }
    }
}
