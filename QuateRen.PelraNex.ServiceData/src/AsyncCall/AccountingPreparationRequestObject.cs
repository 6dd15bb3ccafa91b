/*
 * Serializable wrapper that carries a single accounting preparation request as one object value.
 */
using QuateRen.PelraNex.ServiceData.DTOs.Common;

using System;

namespace QuateRen.PelraNex.ServiceData.DTOs.AsyncCall
{
    [Serializable]
    public class AccountingPreparationRequestObject
    {
        public Accounting.PrepareAccountingRequest PreparationRequest { get; set; }
    }
}
