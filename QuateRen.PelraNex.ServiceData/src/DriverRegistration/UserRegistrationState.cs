/*
 * User registration states: new user, invited by a company, or already registered.
 * CaptionPerEnumValue is set, and each caption key equals its member name.
 */
using QuateRen.PelraNex.CodeBackBone;

namespace QuateRen.PelraNex.ServiceData.DTOs.DriverRegistration
{
  [Caption("UserRegistrationState_Caption")]
  [GenerateCaption(CaptionPerEnumValue = true)]
  [EnumJavaScriptSource(true)]
  public enum UserRegistrationState
  {
    [Caption("NewUser")]
    NewUser = 1,
    [Caption("InvitedByCompany")]
    InvitedByCompany = 2,
    [Caption("HasRegistration")]
    HasRegistration = 3
  }
}
