/*
 * Request with no fields beyond those inherited from RequestBase.
 */
using QuateRen.PelraNex.Common.CommunicationBase;
namespace QuateRen.PelraNex.ServiceData.DTOs.Stats
{
    public class GetReviewsRequest : RequestBase
    {
    }
}
