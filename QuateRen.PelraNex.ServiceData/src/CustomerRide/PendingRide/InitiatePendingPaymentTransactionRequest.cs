/*
 * Request naming one ride financial transaction by id, the same field name UnpaidRide carries.
 */
using QuateRen.PelraNex.Common.CommunicationBase;

namespace QuateRen.PelraNex.ServiceData.DTOs.CustomerRide.PendingRide
{
    public class InitiatePendingPaymentTransactionRequest : RequestBase
    {
        public long RideFinancialTransactionId { set; get; }
    }
}
