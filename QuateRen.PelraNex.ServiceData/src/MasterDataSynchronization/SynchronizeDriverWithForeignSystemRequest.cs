/*
 * Request that carries a driver record, a phone id string and the synchronization task id; it is
 * filled through the three-argument constructor or one property at a time.
 */
namespace QuateRen.PelraNex.ServiceData.DTOs.MasterDataSynchronization
{
    public class SynchronizeDriverWithForeignSystemRequest
    {
        public SynchronizeDriverWithForeignSystemRequest()
        {
        }

        public SynchronizeDriverWithForeignSystemRequest(long synchronizationTaskId, DriverInfo driver, string phoneId)
        {
            SynchronizationTaskId = synchronizationTaskId;
            Driver = driver;
            PhoneId = phoneId;
        }

        public long SynchronizationTaskId { get; set; }
        public DriverInfo Driver { get; set; }
        /// <summary>
        /// The phone id is not part of DriverInfo and travels beside it as a separate string.
        /// </summary>
        public string PhoneId { get; set; }
    }
}
