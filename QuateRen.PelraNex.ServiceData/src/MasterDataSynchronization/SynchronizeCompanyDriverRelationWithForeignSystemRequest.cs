/*
 * Request that pairs a company-driver relation with the id of the synchronization task it belongs
 * to; it can be built empty or through the two-argument constructor.
 */
namespace QuateRen.PelraNex.ServiceData.DTOs.MasterDataSynchronization
{
    public class SynchronizeCompanyDriverRelationWithForeignSystemRequest
    {
        public SynchronizeCompanyDriverRelationWithForeignSystemRequest()
        {
        }

        /// <summary>
        /// The relation reference is stored as given, and null is not rejected.
        /// </summary>
        public SynchronizeCompanyDriverRelationWithForeignSystemRequest(long synchronizationTaskId, CompanyDriverRelationInfo relation)
        {
            SynchronizationTaskId = synchronizationTaskId;
            Relation = relation;
        }

        public long SynchronizationTaskId { get; set; }

        public CompanyDriverRelationInfo Relation { get; set; }
    }
}
