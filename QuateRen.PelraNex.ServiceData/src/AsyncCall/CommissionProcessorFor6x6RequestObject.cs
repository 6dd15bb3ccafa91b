/*
 * Serializable input naming one accounting by its id for commission processing.
 */
using System;

namespace QuateRen.PelraNex.ServiceData.DTOs.AsyncCall
{
    [Serializable]
    public class CommissionProcessorFor6x6RequestObject
    {
        public long AccountingId { get; set; }
    }
}
