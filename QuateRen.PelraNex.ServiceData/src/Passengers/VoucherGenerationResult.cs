using System.Collections.Generic;


namespace QuateRen.PelraNex.ServiceData.DTOs.Passengers
{
    /// <summary>
    /// Summary of a voucher generation run. The lists may be null when nothing was collected.
    /// </summary>
    public class VoucherGenerationResult
    {
        public int GeneratedVoucher { get; set; }

        public int GeneratedPromo { get; set; }

        /// <summary>
        /// Overall outcome, reported separately from the per-item lists.
        /// </summary>
        public bool Result { get; set; }

        public List<string> ProblematicItems { get; set; }
        public List<string> InactiveNumbers { get; set; }

        public List<VoucherGenerationResultItem> GeneratedList { get; set; }
    }
}
