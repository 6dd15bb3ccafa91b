/*
 * Source system: PelraNex 1 or Legacy6x6 2; zero names neither.
 */
namespace QuateRen.PelraNex.ServiceData.DTOs
{
  public enum SourceSystemType
  {
    PelraNex = 1,
    Legacy6x6 = 2
  }
}
