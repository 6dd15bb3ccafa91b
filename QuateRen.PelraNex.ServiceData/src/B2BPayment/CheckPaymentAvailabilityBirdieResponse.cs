/*
 * Availability check result made of an availability flag, a ValidationResult and a NeedRefresh
 * flag.
 */
using QuateRen.PelraNex.Common.CommunicationBase;

namespace QuateRen.PelraNex.ServiceData.DTOs.B2BPayment
{
    public class CheckPaymentAvailabilityBirdieResponse : ResponseBase
    {
        public bool IsAvailable { get; set; }

        public ValidationResult ValidationResult { get; set; }

        public bool NeedRefresh { get; set; }
    }
}
