/*
 * Wraps a single CompanyDriverRelationInfo for a synchronization call.
 */
using QuateRen.PelraNex.ServiceData.DTOs.MasterDataSynchronization;

namespace QuateRen.PelraNex.ServiceData.DTOs.AsyncCall
{
    public class CompanyDriverRelationSynchronizationRequestObject
    {
        public CompanyDriverRelationInfo Relation { get; set; }
    }
}
