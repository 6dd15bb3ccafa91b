/*
 * Ride count for one commission period, numbered by PeriodNo.
 */
namespace QuateRen.PelraNex.ServiceData.DTOs.Commission
{
    public class RidesInCommissionPeriodInfo
    {
        public int PeriodNo { get; set; }

        public int RideCount { get; set; }
    }
}
