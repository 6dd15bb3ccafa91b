/*
 * One range item of a head: RangeFrom, a nullable RangeTo, the Commission integer, and the id of
 * its owning head.
 */
namespace QuateRen.PelraNex.ServiceData.DTOs.Commission
{
    public class CommissionConfigurationItemInfo
    {
        public long Id { get; set; }

        public int RangeFrom { get; set; }

        public int? RangeTo { get; set; }

        public int Commission { get; set; }

        public long CommissionConfigurationHeadId { get; set; }
    }
}
