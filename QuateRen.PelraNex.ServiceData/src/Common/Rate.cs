/*
 * Fare table in one currency: base fare, local and peripheral fee, kilometer fee and wait fee, and
 * fees for rejection, cancellation and lateness plus driver compensation after a decline, all as
 * doubles.
 */
namespace QuateRen.PelraNex.ServiceData.DTOs.Common
{
    public class Rate
    {
        public double FareBase { get; set; }
        public double LocalFee { get; set; }
        public double LocalKmFee { get; set; }
        public double LocalWaitFee { get; set; }
        public double PeripherialFee { get; set; }
        public double PeripherialKmFee { get; set; }
        public double PeripherialWaitFee { get; set; }
        public double RejectionFee { get; set; }
        public double CancellationFee { get; set; }
        public double LateFee { get; set; }
        public double DriverCompensationAfterDecline { get; set; }
        public string Currency { get; set; }
    }
}
