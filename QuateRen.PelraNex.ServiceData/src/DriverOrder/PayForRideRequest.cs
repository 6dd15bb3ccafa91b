/*
 * Completes payment for a ride with the fare, payment method, position and send time, plus flags
 * for the estimate comparison, delayed payment and an external invoice question.
 */
using QuateRen.PelraNex.Common.CommunicationBase;
using QuateRen.PelraNex.ServiceData.DTOs.Common;
using System;

namespace QuateRen.PelraNex.ServiceData.DTOs.DriverOrder
{
    public class PayForRideRequest : RequestBase
    {
        public long RideId { get; set; }
        public double Fare { get; set; }
        public PaymentType PaymentMethod { get; set; }
        public double Latitude { get; set; }
        public double Longitude { get; set; }
        public DateTime SenderTimeStamp { get; set; }
        public bool IsCompareFareWithEstimatedBounds { get; set; }
        public bool IsDelayedPayment { get; set; }
        /// <summary>
        /// Kept as a string, which preserves any leading zeros.
        /// </summary>
        public string PinCode { get; set; }
        public bool IsExternalInvoiceQuestionNeeded { get; set; }
        /// <summary>
        /// Nullable answer time that goes with IsExternalInvoiceQuestionNeeded.
        /// </summary>
        public DateTime? ExternalInvoiceAnswerTime { get; set; }
    }
}
