using System;

namespace QuateRen.PelraNex.ServiceData.DTOs.DataMaintenance
{
#if !SL
    [Serializable]
#endif
    public class CreatePenaltyInvoicesConfigurationObject
    {
        public BrandCronConfiguration[] BrandCronConfiguration { get; set; }
    }
}
