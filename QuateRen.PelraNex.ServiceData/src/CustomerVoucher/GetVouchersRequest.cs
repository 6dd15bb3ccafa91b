/*
 * Request with no fields beyond RequestBase.
 */
using QuateRen.PelraNex.Common.CommunicationBase;

namespace QuateRen.PelraNex.ServiceData.DTOs.CustomerVoucher
{
    public class GetVouchersRequest : RequestBase
    {
    }
}
