/*
 * Three company registration modes, each tagged with a caption key identical to its member name.
 */
using QuateRen.PelraNex.CodeBackBone;

namespace QuateRen.PelraNex.ServiceData.DTOs.Company
{
  [Caption("CompanyRegistrationMode_Caption")]
  [GenerateCaption]
  [EnumJavaScriptSource]
  public enum CompanyRegistrationMode
  {
    [Caption("DrivingWithoutEmploying")]
    DrivingWithoutEmploying = 1,
    [Caption("DrivingAndEmploying")]
    DrivingAndEmploying = 2,
    [Caption("OnlyEmploying")]
    OnlyEmploying = 3,
  }
}
