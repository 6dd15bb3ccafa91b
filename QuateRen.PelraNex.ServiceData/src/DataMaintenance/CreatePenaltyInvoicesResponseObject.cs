using System;

namespace QuateRen.PelraNex.ServiceData.DTOs.DataMaintenance
{
#if !SL
    [Serializable]
#endif
    public class CreatePenaltyInvoicesResponseObject
    {
        public BrandPenaltyAccountingInfo[] BrandPenaltyAccountingInfoList { get; set; }
    }
}
