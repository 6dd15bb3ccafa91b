/*
 * Serializable input for preparing an accounting: a culture name, brand and service area ids, and
 * a progress indicator key string.
 */
using System;

namespace QuateRen.PelraNex.ServiceData.DTOs.Accounting
{
    [Serializable]
    public class PrepareAccountingRequest
    {
        public string CultureName { get; set; }
        public long BrandId { get; set; }
        public long ServiceAreaId { get; set; }
        public string ProgressIndicatorKey { get; set; }
    }
}
