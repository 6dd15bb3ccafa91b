using QuateRen.PelraNex.CodeBackBone;

namespace QuateRen.PelraNex.ServiceData.DTOs.DataMaintenance
{
  [Caption("TargetMaintainerCaption")]
  [GenerateCaption]
  //a maintainerek végrehajtásának időpontjait lehet jelölni komponensenként
  public enum TargetMaintainer
  {
    /// <summary>
    /// Maintenance components whose run times can be recorded separately.
    /// </summary>
    UnaccountedRideCleanerTask = 1,
    InDutyRideCleaner = 2,
    VoipRecordedCallCopier = 3
  }
}
