using QuateRen.PelraNex.CodeBackBone;

namespace QuateRen.PelraNex.ServiceData.DTOs.Penalty
{
  /// <summary>
  /// Penalty állapota
  /// </summary>
  [GenerateCaption]
  [Caption("PenaltyState_Caption")]
  [EnumJavaScriptSource(true)]
  public enum PenaltyState
  {
    /// <summary>
    /// State of a penalty across deletion, review and accounting.
    /// </summary>
    Deletable = 1,
    NotDeletable = 2,
    AlreadyDeleted = 3,
    Accounted = 4,
    Reviewable = 5,
    ReviewStarted = 6,
    Unrighteous = 7,
    Righteous = 8,
    //Quota related statefuls
    DeletionDependsOnQuota = 9,
    //Kvótatúllépésnél ne töröljön hanem fogadja el annak a látszatát adva.
    DeletionQuotaExceeded = 10,
    /// <summary>
    /// Review states 11 to 13 follow the quota states, so numeric order is not workflow order.
    /// </summary>
    ReviewNeeded = 11,
    ReviewAccepted = 12,
    ReviewDeclined = 13,
  }
}
