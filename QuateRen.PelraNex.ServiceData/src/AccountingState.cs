/*
 * Accounting states numbered 1 to 4, so a zero default matches no member.
 */
using QuateRen.PelraNex.CodeBackBone;

namespace QuateRen.PelraNex.ServiceData.DTOs
{
  public enum AccountingState
  {
    Initial = 1, 
    Generated = 2,
    Successful = 3,
    Failed = 4,
  }
}
