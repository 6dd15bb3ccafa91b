/*
 * Request reporting a successful accounting run, with a partial-success flag and period balance
 * ids; the response is empty.
 */
using System.Collections.Generic;

using QuateRen.PelraNex.ServiceData.DTOs.Accounting;
using QuateRen.PelraNex.Common.CommunicationBase;

namespace QuateRen.PelraNex.ServiceData.DTOs.Accounting
{
  public class SetAccountingWasSuccessRequest : RequestBase
  {
    public string Code { get; set; }

    public long ServiceAreaId { get; set; }

    public bool WasPartSuccess { get; set; }

    /// <summary>
    /// No initialiser, so it is null until the sender sets it.
    /// </summary>
    public List<long> PeriodBalanceIds { get; set; }
  }

  public class SetAccountingWasSuccessResponse : ResponseBase
  {
  }
}
