/*
 * Request for the driver's daily best figures; adds no fields to RequestBase.
 */
using QuateRen.PelraNex.Common.CommunicationBase;

namespace QuateRen.PelraNex.ServiceData.DTOs.Driver.DailyBest
{
    public class GetDailyBestRequest : RequestBase
    {
    }
}
