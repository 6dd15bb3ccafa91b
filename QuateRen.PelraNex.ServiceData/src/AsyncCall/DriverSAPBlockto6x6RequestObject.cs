/*
 * Serializable block notice for one driver, with a SAP message and a validity window whose ends
 * are both nullable.
 */
using System;

namespace QuateRen.PelraNex.ServiceData.DTOs.AsyncCall
{
    [Serializable]
    public class DriverSAPBlockto6x6RequestObject
    {
        public long DriverId { get; set; }

        public DateTime? ValidFrom { get; set; }

        public DateTime? ValidTo { get; set; }

        public string SapMessage { get; set; }
    }
}
