/*
 * History entry of a passenger debt on a ride: the debt amount as a double, payment type, action
 * time and a nullable DispTransactionId.
 */
using System;

namespace QuateRen.PelraNex.ServiceData.DTOs.Call6x6
{
    public class PassengerInDebtHistoryData
    {
        public long RideId { get; set; }

        public double DebtAmount { get; set; }

        public int? DispTransactionId { get; set; }

        public DTOs.Common.PaymentType PaymentType { get; set; }

        public DateTime ActionTime { get; set; }
    }
}
