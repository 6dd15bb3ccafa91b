/*
 * Records when a ride's payment type changed from Simplepay to cash, with a nullable DispoId.
 */
using System;

namespace QuateRen.PelraNex.ServiceData.DTOs.Call6x6
{
    public class RidePaymentTypeChangedFromSimplepayToCashHistoryData
    {
        public DateTime ActionTime { get; set; }

        public long RideId { get; set; }

        public int? DispoId { get; set; }
    }
}
