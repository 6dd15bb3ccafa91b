/*
 * Request carrying an accounting code and a service area id, paired with a response that adds
 * nothing to ResponseBase.
 */
using QuateRen.PelraNex.ServiceData.DTOs.Accounting;
using QuateRen.PelraNex.Common.CommunicationBase;

namespace QuateRen.PelraNex.ServiceData.DTOs.Accounting
{
  public class SetAccountingGeneratedStateRequest : RequestBase
  {
    public string AccountingCode { get; set; }

    public long ServiceAreaId { get; set; }
  }

  public class SetAccountingGeneratedStateResponse : ResponseBase
  {
  }
}
