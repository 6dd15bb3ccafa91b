/*
 * Sends no fields beyond RequestBase when asking for the invoice payment total.
 */
using QuateRen.PelraNex.Common.CommunicationBase;

namespace QuateRen.PelraNex.ServiceData.DTOs.Driver
{
    public class GetDriverInvoicePaymentRequest : RequestBase
    {
    }
}
