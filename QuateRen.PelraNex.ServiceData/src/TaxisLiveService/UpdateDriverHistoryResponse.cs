using System.Runtime.Serialization;

namespace QuateRen.PelraNex.ServiceData.DTOs.TaxisLiveService
{
    /// <summary>
    /// Az UpdateDriverHistory TaxisLiveService végpont válasza
    /// </summary>
    [DataContract]
    public class UpdateDriverHistoryResponse
    {
    }
}
