/*
 * Shared reply shape made of a success flag and an error message string.
 */
namespace QuateRen.PelraNex.ServiceData.DTOs.MasterDataSynchronization
{
    public class SynchronizeWithForeignSystemResponseBase
    {
        public bool IsSuccess { get; set; }
        public string ErrorMessage { get; set; }
    }
}
