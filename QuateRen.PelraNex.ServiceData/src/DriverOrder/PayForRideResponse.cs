/*
 * Reports the estimate check, a voucher amount and the IsSPError flag after a payment attempt.
 */
using QuateRen.PelraNex.Common.CommunicationBase;

namespace QuateRen.PelraNex.ServiceData.DTOs.DriverOrder
{
    public class PayForRideResponse : ResponseBase
    {
        public bool IsFareDifferentThanEstimated { get; set; }

        public double VoucherAmount { get; set; }

        public bool IsSPError { get; set; }
    }
}
