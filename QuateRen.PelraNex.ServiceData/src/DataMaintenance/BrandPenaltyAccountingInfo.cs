using System;

namespace QuateRen.PelraNex.ServiceData.DTOs.DataMaintenance
{
#if !SL
    [Serializable]
#endif
    public class BrandPenaltyAccountingInfo
    {
        public long BrandID { get; set; }
        public DateTime? LastAccountedTime { get; set; }
    }
}
