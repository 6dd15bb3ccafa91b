/*
 * Driver reply that adds the int driver id from the foreign system to the shared success flag and
 * error message.
 */
namespace QuateRen.PelraNex.ServiceData.DTOs.MasterDataSynchronization
{
    public class SynchronizeDriverWithForeignSystemResponse : SynchronizeWithForeignSystemResponseBase
    {
        public SynchronizeDriverWithForeignSystemResponse()
        {
        }
        public int ForeignSystemDriverId { get; set; }
    }
}
