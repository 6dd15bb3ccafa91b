/*
 * Response to storing client logs; it adds nothing to ResponseBase.
 */
using QuateRen.PelraNex.Common.CommunicationBase;

namespace QuateRen.PelraNex.ServiceData.DTOs.Common
{
    public class StoreClientLogsResponse : ResponseBase
    {
    }
}
