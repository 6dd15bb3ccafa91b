/*
 * Ways to handle a failed API call. Numbering starts at 1, so the default value 0 matches no
 * member.
 */
using QuateRen.PelraNex.Common.CommunicationBase;

namespace QuateRen.PelraNex.Mobile.Common.Entities.ApiResponses
{
    public enum ApiErrorHandlingMode
    {
        UnhandleError = 1,
        RetryOnError = 2,
        SuppressError = 3,
        ThrowOnUnsuccessfulResponse = 4,
        ReturnUnsuccessfulResponse = 5
    }
}
