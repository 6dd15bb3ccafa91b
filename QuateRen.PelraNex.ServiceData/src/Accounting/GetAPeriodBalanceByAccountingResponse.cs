using QuateRen.PelraNex.Common.CommunicationBase;
using System;
using System.Collections.Generic;

namespace QuateRen.PelraNex.ServiceData.DTOs.Accounting
{
    public class GetAPeriodBalanceByAccountingResponse : ResponseBase
    {
        /// <summary>
        /// Code is virtual, so a derived response can override it.
        /// </summary>
        public virtual string Code { get; set; }

        /// <summary>
        /// Az elszámolás állapota.
        /// </summary>
        public AccountingState AccountingState { get; set; }

        /// <summary>
        /// Az elszámolási időszak kezdete.
        /// </summary>
        public DateTime StartDate { get; set; }

        /// <summary>
        /// Az elszámolási időszak vége.
        /// </summary>
        public DateTime EndDate { get; set; }

        public List<DriverPeriodAccounting> PeriodBalances { get; set; }

        /// <summary>
        /// Tells whether the include-in-transfer flags may still be changed.
        /// </summary>
        public bool EditableTransferStatus { get; set; }
    }
}
