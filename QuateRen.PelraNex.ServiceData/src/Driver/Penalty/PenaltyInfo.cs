/*
 * Describes one penalty as shown to a driver: its ride, assignment time, type, name, amount and
 * currency, deletion availability and quota interval, plus optional customer and ride ids.
 */
using System;
using QuateRen.PelraNex.ServiceData.DTOs.Penalty;

namespace QuateRen.PelraNex.ServiceData.DTOs.Driver.Penalty
{
    public class PenaltyInfo
    {
        public long PenaltyId { get; set; }

        public long DeletionQuotaIntervalId { get; set; }

        public string RideSerialNumber { get; set; }

        public DateTime AssignmentTime { get; set; }

        public EthicalMatrixType PenaltyType { get; set; }

        public string Name { get; set; }

        public double Amount { get; set; }

        public string Currency { get; set; }

        /// <summary>
        /// A nullable PenaltyState here, whereas PenaltyInfoByAdmin holds a non-nullable one.
        /// </summary>
        public PenaltyState? DeletionAvailability { get; set; }

        public string Urh { get; set; }

        public string Email { get; set; }

        public long? CustomerId { get; set; }

        public long? RideId { get; set; }
    }
}
