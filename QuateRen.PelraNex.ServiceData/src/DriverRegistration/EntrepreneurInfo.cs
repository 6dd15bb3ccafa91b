/*
 * The entrepreneur business form; adds only a business card id.
 */
using System;

namespace QuateRen.PelraNex.ServiceData.DTOs.DriverRegistration
{
    [Serializable]
    public class EntrepreneurInfo : BusinessFormInfoBase
    {
        public string BusinessCardId { get; set; }
    }
}
