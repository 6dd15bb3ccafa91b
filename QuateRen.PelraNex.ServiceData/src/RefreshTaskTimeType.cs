using System.Linq;

namespace QuateRen.PelraNex.ServiceData.DTOs
{
  /// <summary>
  /// What kind of time should be queried from ProcessManagement cache about RefreshTask processing
  /// </summary>
  public enum RefreshTaskTimeType
  {
    /// <summary>
    /// LastRunTime is zero and therefore the default query.
    /// </summary>
    LastRunTime = 0, LastFinishTime = 1
  }
}
