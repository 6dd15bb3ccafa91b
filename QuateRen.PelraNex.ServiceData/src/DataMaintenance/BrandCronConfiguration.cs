using System;

namespace QuateRen.PelraNex.ServiceData.DTOs.DataMaintenance
{
#if !SL
    [Serializable]
#endif
    public class BrandCronConfiguration
    {
        public long BrandID { get; set; }
        public string Cron { get; set; }
    }
}
