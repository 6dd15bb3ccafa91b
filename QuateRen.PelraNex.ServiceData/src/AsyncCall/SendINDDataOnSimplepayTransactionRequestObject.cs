/*
 * Names one SimplePay transaction by id for sending IND data.
 */
namespace QuateRen.PelraNex.ServiceData.DTOs.AsyncCall
{
    public class SendINDDataOnSimplepayTransactionRequestObject
    {
        public long SimplePayTransactionId { get; set; }
    }
}
