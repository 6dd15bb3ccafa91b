/*
 * Company reply that carries only the shared success flag and error message.
 */
namespace QuateRen.PelraNex.ServiceData.DTOs.MasterDataSynchronization
{
    public class SynchronizeCompanyWithForeignSystemResponse : SynchronizeWithForeignSystemResponseBase
    {
        public SynchronizeCompanyWithForeignSystemResponse()
        {
        }
    }
}
