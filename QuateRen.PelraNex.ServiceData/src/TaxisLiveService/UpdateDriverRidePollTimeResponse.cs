using System.Runtime.Serialization;

namespace QuateRen.PelraNex.ServiceData.DTOs.TaxisLiveService
{
    /// <summary>
    /// Az UpdateDriverRidePollTime TaxisLiveService végpont válasza
    /// </summary>
    [DataContract]
    public class UpdateDriverRidePollTimeResponse
    {
    }
}
