using QuateRen.PelraNex.ServiceData.DTOs.Penalty;

namespace QuateRen.PelraNex.ServiceData.DTOs.Driver.Penalty
{
    /// <summary>
    /// Deleting a penalty by an admin, with a reason and how the deletion counts against the quota.
    /// </summary>
    public class DeletePenaltyByAdminRequest
    {
        /// <summary>
        /// Penalty Id
        /// </summary>
        public long PenaltyId { get; set; }

        /// <summary>
        /// Reason of the deletion.
        /// </summary>
        public string Reason { get; set; }

        /// <summary>
        /// Flag designates who's type of deletion is good while deleting the penalty.
        /// </summary>
        public PenaltyDeletionQuotaImpactType DeletionQuotaImpactType { get; set; }
    }
}
