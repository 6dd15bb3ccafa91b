using QuateRen.PelraNex.CodeBackBone;

namespace QuateRen.PelraNex.ServiceData.DTOs.Penalty
{
	/// <summary>
	/// Menny nyire következetesen törölték a penaltyt
	/// </summary>
  [EnumJavaScriptSource(true)]
  public enum PenaltyDeletionType
  {
    /// <summary>
    /// Who deleted the penalty: the app automatically, the driver or an admin.
    /// </summary>
    AutomaticallyByApp = 1, Driver = 2, Admin = 3
  }
}
