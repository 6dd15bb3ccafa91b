/*
 * Returns a nullable gross total, so null is a separate state from zero.
 */
using QuateRen.PelraNex.Common.CommunicationBase;

namespace QuateRen.PelraNex.ServiceData.DTOs.Driver
{
    public class GetDriverInvoicePaymentResponse : ResponseBase
    {
        public double? TotalGrossAmount { get; set; }
    }
}
