/*
 * Pairs a company update outcome with the company id, which may be null.
 */
namespace QuateRen.PelraNex.ServiceData.DTOs.MasterDataSynchronization
{
    public class UpdateCompanyDataResult
    {
        public CompanyUpdateResult Result { get; set; }
        public long? CompanyId { get; set; }
    }
}
