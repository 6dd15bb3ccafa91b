/*
 * Entity states 1 to 5 with per-value caption keys; NoUser is the only member without a Caption
 * attribute.
 */
using QuateRen.PelraNex.CodeBackBone;

namespace QuateRen.PelraNex.ServiceData.DTOs.CustomerApplicationStartValidation
{
  [GenerateCaption(CaptionPerEnumValue = true)]
  public enum EntityState
  {
    [Caption("EntityActive")]
    Active = 1,
    [Caption("EntityInactive")]
    Inactive = 2,
    [Caption("EntityDeleted")]
    Deleted = 3,
    [Caption("EntityNotValidated")]
    NotValidated = 4,
    NoUser = 5,
  }
}
