/*
 * Request naming, by ride id alone, the ride whose Taxipay payment type becomes cash.
 */
using QuateRen.PelraNex.Common.CommunicationBase;

namespace QuateRen.PelraNex.ServiceData.DTOs.B2BPayment
{
    public class ChangeRideTaxipayPaymentTypeToCashRequest : RequestBase
    {
        public long RideId { get; set; }
    }
}
