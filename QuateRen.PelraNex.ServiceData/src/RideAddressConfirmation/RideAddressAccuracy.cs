/*
 * Address accuracy levels from 0; Unknown is 0, so an unset value means Unknown.
 */
using QuateRen.PelraNex.CodeBackBone;

namespace QuateRen.PelraNex.ServiceData.DTOs.RideAddressConfirmation
{
  [GenerateCaption(CaptionPerEnumValue = true)]
  public enum RideAddressAccuracy
  {
    Unknown = 0,
    Unprovided = 1,
    ProvidedAndAccurate = 2,
    ProvidedAndInaccurate = 3,
  }
}
