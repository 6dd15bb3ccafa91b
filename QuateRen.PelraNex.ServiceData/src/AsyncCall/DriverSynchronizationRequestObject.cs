/*
 * Wraps one DriverInfo together with a phone id string for driver synchronization.
 */
using QuateRen.PelraNex.ServiceData.DTOs.MasterDataSynchronization;

namespace QuateRen.PelraNex.ServiceData.DTOs.AsyncCall
{
    public class DriverSynchronizationRequestObject
    {
        public DriverInfo Driver { get; set; }
        public string PhoneId { get; set; }
    }
}
