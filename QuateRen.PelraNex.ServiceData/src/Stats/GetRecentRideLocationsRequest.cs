using QuateRen.PelraNex.Common.CommunicationBase;

namespace QuateRen.PelraNex.ServiceData.DTOs.Stats
{
    // ReSharper disable once ClassNeverInstantiated.Global
    public class GetRecentRideLocationsRequest : RequestBase
    {
    }
}
