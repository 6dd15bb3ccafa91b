using QuateRen.PelraNex.CodeBackBone;

namespace QuateRen.PelraNex.ServiceData.DTOs.Penalty
{
  /// <summary>
  /// Vezető érintettként megkötésnél beleveendő-e a bankolási kvótába a penalty
  /// </summary>
  [EnumJavaScriptSource(true)]
  public enum PenaltyDeletionQuotaImpactType
  {
    /// <summary>
    /// Whether a deleted penalty counts against the deletion quota.
    /// </summary>
    Included = 1, Excluded = 2
  }
}
