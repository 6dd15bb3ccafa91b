/*
 * Response returning AccountingInfo summaries as a list, which stays null unless set because
 * nothing initialises it.
 */
using QuateRen.PelraNex.Common.CommunicationBase;
using System.Collections.Generic;

namespace QuateRen.PelraNex.ServiceData.DTOs.Accounting
{
    public class GetAllAccountingResponse : ResponseBase
    {
        public List<AccountingInfo> AccountingInfo { get; set; }
    }
}
