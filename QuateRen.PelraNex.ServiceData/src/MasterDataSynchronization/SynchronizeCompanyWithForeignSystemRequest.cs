/*
 * Request that pairs a company record with its synchronization task id; unlike
 * SynchronizeCompanyRequest, it has no data contract attributes.
 */
namespace QuateRen.PelraNex.ServiceData.DTOs.MasterDataSynchronization
{
    public class SynchronizeCompanyWithForeignSystemRequest
    {
        public SynchronizeCompanyWithForeignSystemRequest()
        {
        }

        public SynchronizeCompanyWithForeignSystemRequest(long synchronizationTaskId, CompanyInfo company)
        {
            SynchronizationTaskId = synchronizationTaskId;
            Company = company;
        }

        public long SynchronizationTaskId { get; set; }

        public CompanyInfo Company { get; set; }
    }
}
