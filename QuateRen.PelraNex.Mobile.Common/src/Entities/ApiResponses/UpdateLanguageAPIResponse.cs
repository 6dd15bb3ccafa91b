/*
 * Language update response that adds nothing to the shared success and error fields.
 */
namespace QuateRen.PelraNex.Mobile.Common.Entities.ApiResponses
{
    public class UpdateLanguageAPIResponse : ApiResponseBase
    {
        //No Default implementation
    }
}
