/*
 * Pairs a TaxisLive driver record with its distance, counted in seconds.
 */
using QuateRen.PelraNex.Data.Common.TaxisLive;

namespace QuateRen.PelraNex.ServiceData.DTOs.ToGenerate.CustomerRideOrderQuotations
{
    public class NearestTaxiDriver
    {
        public TaxisLive DriverData { get; set; }
        public int DistanceSecond { get; set; }
    }
}
