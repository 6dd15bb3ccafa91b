/*
 * Pairs a driver update outcome with the driver id; the id is nullable, so an outcome can come
 * without one.
 */
namespace QuateRen.PelraNex.ServiceData.DTOs.MasterDataSynchronization
{
    public class UpdateDriverDataResult
    {
        public DriverUpdateResult Result
        {
            get;
            set;
        }
        public long? DriverId
        {
            get;
            set;
        }
    }
}
