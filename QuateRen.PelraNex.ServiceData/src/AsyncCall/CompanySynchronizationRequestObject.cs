/*
 * Wraps a single CompanyInfo for a synchronization call.
 */
using QuateRen.PelraNex.ServiceData.DTOs.MasterDataSynchronization;

namespace QuateRen.PelraNex.ServiceData.DTOs.AsyncCall
{
    public class CompanySynchronizationRequestObject
    {
        public CompanyInfo Company { get; set; }
    }
}
