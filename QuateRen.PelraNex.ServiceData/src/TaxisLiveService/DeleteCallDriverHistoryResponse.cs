/*
 * Empty data contract, so the response carries no data.
 */
using System.Runtime.Serialization;

namespace QuateRen.PelraNex.ServiceData.DTOs.TaxisLiveService
{
    [DataContract]
    public class DeleteCallDriverHistoryResponse
    {
        // Empty class
    }
}
