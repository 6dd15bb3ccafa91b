using QuateRen.PelraNex.CodeBackBone;

namespace QuateRen.PelraNex.ServiceData.DTOs
{
  /// <summary>
  /// Message processing states whose caption keys, New, Processing and Processed, differ from the
  /// member names.
  /// </summary>
  [Caption("MessageState_Caption")]
  [GenerateCaption]
  [EnumJavaScriptSource]
  public enum MessageState
  {
    [Caption("New")]
    Initial = 1,
    [Caption("Processing")]
    InProgress = 2,
    [Caption("Processed")]
    Finished = 3
  }
}
