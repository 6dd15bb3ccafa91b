/*
 * Describes one penalty in the admin list: ride serial number, assignment time, type, name, amount
 * and currency, accounting date, deletion quota interval, availability and quota impact.
 */
using System;
using QuateRen.PelraNex.ServiceData.DTOs.Penalty;

namespace QuateRen.PelraNex.ServiceData.DTOs.Driver.Penalty
{
    public class PenaltyInfoByAdmin
    {
        public long PenaltyId { get; set; }

        public string RideSerialNumber { get; set; }

        public DateTime AssignmentTime { get; set; }

        public EthicalMatrixType PenaltyType { get; set; }

        public string PenaltyName { get; set; }

        public double Amount { get; set; }

        public string Currency { get; set; }
        
        public DateTime? AccountingDate { get; set; }

        /// <summary>
        /// Held as int here but as long in PenaltyInfo, so copying a value from there needs an
        /// explicit cast.
        /// </summary>
        public int DeletionQuotaIntervalId { get; set; }

        public PenaltyState DeletionAvailability { get; set; }

        public PenaltyDeletionQuotaImpactType? DeletionQuotaImpactType { get; set; }
    }
}
