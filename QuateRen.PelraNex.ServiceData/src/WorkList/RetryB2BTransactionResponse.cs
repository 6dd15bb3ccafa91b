/*
 * Adds nothing to the success flag and message from ResponseBase.
 */
using QuateRen.PelraNex.Common.CommunicationBase;

namespace QuateRen.PelraNex.ServiceData.DTOs.WorkList
{
    public class RetryB2BTransactionResponse : ResponseBase
    {
    }
}
