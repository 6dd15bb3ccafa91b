/*
 * Stop states Initial, Passed and Skipped, numbered 1 to 3 and tagged with a caption key.
 */
using QuateRen.PelraNex.CodeBackBone;

namespace QuateRen.PelraNex.ServiceData.DTOs.Common
{
	/// <summary>
	/// Útállomás státusza
	/// </summary>
  [Caption("RideStopState_Caption")]
  [GenerateCaption]
  [EnumJavaScriptSource(true)]
  public enum RideStopState
  {
    Initial = 1,
    Passed = 2,
    Skipped = 3
  }
}
