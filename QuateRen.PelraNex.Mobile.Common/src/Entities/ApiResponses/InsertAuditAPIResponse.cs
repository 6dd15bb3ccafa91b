/*
 * Audit insert response with nothing beyond the shared success and error fields.
 */
namespace QuateRen.PelraNex.Mobile.Common.Entities.ApiResponses
{
    public class InsertAuditAPIResponse : ApiResponseBase
    {
        //No Default Implementation
    }
}
