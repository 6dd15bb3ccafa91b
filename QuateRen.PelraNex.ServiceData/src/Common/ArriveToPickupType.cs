using QuateRen.PelraNex.CodeBackBone;

namespace QuateRen.PelraNex.ServiceData.DTOs.Common
{
  /// <summary>
  /// How a driver arrived to the pickup place: by sending a state report manually or by getting near enough to the place.
  /// </summary>
  [Caption("ArriveToPickupType_Caption")]
  [GenerateCaption]
  [EnumJavaScriptSource(true)]
  public enum ArriveToPickupType
  {
    /// <summary>
    /// None means the driver has not arrived; Manual and Automatic record how arrival was detected.
    /// </summary>
    None = 1,
    Manual = 2,
    Automatic = 3
  }
}
