using QuateRen.PelraNex.CodeBackBone;

namespace QuateRen.PelraNex.ServiceData.DTOs.TermsAndConditions
{
  /// <summary>
  /// If you add a participant here add an adminsite dataloaddemand to <see cref="SystemParticipants_Data_LoadDemand"/>!
  /// </summary>
  [Caption("TermAndConditionParticipants_Title")]
  [GenerateCaption(CaptionPerEnumValue = true)]
  [EnumJavaScriptSource(true)]
  public enum TermAndConditionParticipant
  {
    /// <summary>
    /// The summary requires an admin site load demand entry for each new participant.
    /// </summary>
    [Caption("Driver")]
    Driver = 1,
    [Caption("Customer")]
    Customer = 2
  }
}
