using System.Runtime.Serialization;

namespace QuateRen.PelraNex.ServiceData.DTOs.TaxisLiveService
{
    /// <summary>
    /// Az UpdateLastRideClosedTime TaxisLiveService végpont válasza
    /// </summary>
    [DataContract]
    public class UpdateLastRideClosedTimeResponse
    {

    }
}
