/*
 * Four work tool photo kinds: front left, front right, rear centre and taximeter info.
 */
namespace QuateRen.PelraNex.ServiceData.DTOs
{
  public enum WorkToolImageType
  {
    FrontLeft = 1,
    FrontRight = 2,
    RearCenter = 3,
    TaximeterInfo = 4
  }
}
