/*
 * Three driver list tabs, numbered 1 to 3 and tagged with a caption key.
 */
using QuateRen.PelraNex.CodeBackBone;

namespace QuateRen.PelraNex.ServiceData.DTOs
{
  [Caption("DriverListTab_Caption")]
  [GenerateCaption]
  [EnumJavaScriptSource(true)]
  public enum DriverListTabs
  {
    DriverData = 1,
    Kpi = 2,
    Tac = 3
  }
}
