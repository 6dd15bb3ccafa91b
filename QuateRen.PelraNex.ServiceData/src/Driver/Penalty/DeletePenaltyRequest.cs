/*
 * Asks to delete one penalty by id, giving the deletion type, its impact on the deletion quota and
 * a free-text reason.
 */
using QuateRen.PelraNex.Common.CommunicationBase;
using QuateRen.PelraNex.ServiceData.DTOs.Penalty;

namespace QuateRen.PelraNex.ServiceData.DTOs.Driver.Penalty
{
    public class DeletePenaltyRequest : RequestBase
    {
        public long PenaltyId { get; set; }

        public PenaltyDeletionType DeletionTypeType { get; set; }
        
        public PenaltyDeletionQuotaImpactType DeletionQuotaImpactType { get; set; }

        public string Reason { get; set; }
    }
}
