/*
 * Data contract reply to an offline B2B ride: a result value, a message, and a read-only list of
 * financial operation initiations, each holding a time and a user name.
 */
using System.Collections.Generic;
using System.Runtime.Serialization;


namespace QuateRen.PelraNex.ServiceData.DTOs.OfflinePayment.B2B
{
    [DataContract]
    public class SendOfflineB2BRideResponse
    {
        public SendOfflineB2BRideResponse()
        {
        }
        [DataMember]
        public SendOfflineB2BRideResult Result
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
        /// The list is typed as IReadOnlyList, so receivers cannot add to it through this property;
        /// it stays null until it is set.
        /// </summary>
        [DataMember]
        public IReadOnlyList<FinancialOperationInitiation> FinancialOperationInitiations
        {
            get;
            set;
        }
    }
}
