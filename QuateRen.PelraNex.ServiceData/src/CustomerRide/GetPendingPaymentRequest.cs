/*
 * Request with no fields of its own beyond RequestBase.
 */
using QuateRen.PelraNex.Common.CommunicationBase;

namespace QuateRen.PelraNex.ServiceData.DTOs.CustomerRide
{
    public class GetPendingPaymentRequest : RequestBase
    {
    }
}
