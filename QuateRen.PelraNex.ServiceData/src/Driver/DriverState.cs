/*
 * Driver states Active, Inactive and Disabled, numbered 1 to 3, each tagged with a caption key
 * equal to its name.
 */
using QuateRen.PelraNex.CodeBackBone;

namespace QuateRen.PelraNex.ServiceData.DTOs.Driver
{
  [Caption("DriverStateDTO_Caption")]
  [GenerateCaption]
  [EnumJavaScriptSource(true)]
  public enum DriverState
  {
    [Caption("Active")]
    Active = 1,
    [Caption("Inactive")]
    Inactive = 2,
    [Caption("Disabled")]
    Disabled = 3
  }
}
