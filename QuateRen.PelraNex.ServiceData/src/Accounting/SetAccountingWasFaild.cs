/*
 * Same shape as the generated-state pair, except the code property is named Code; the response
 * adds no members.
 */
using QuateRen.PelraNex.ServiceData.DTOs.Accounting;
using QuateRen.PelraNex.Common.CommunicationBase;


namespace QuateRen.PelraNex.ServiceData.DTOs.Accounting
{
  public class SetAccountingWasFaildRequest : RequestBase
  {
    public string Code { get; set; }

    public long ServiceAreaId { get; set; }
  }

  public class SetAccountingWasFaildResponse : ResponseBase
  {
  }
}
