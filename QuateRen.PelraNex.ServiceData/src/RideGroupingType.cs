using QuateRen.PelraNex.CodeBackBone;

namespace QuateRen.PelraNex.ServiceData.DTOs
{
  #region RideGroupingType

  /// <summary>
  /// Describes how a ride was ordered. NotGrouped is by default.
  /// </summary>
  [Caption("RideGroupingType_Caption")]
  [GenerateCaption]
  [EnumJavaScriptSource(true)]
  public enum RideGroupingType
  {
    /// <summary>
    /// NotGrouped is the default; grouped values tell which end of the rides is shared.
    /// </summary>
    NotGrouped = 1,
    SameStartingPoint = 2,
    SameDestination = 3
  }

  #endregion RideGroupingType
}
