/*
 * Exception whose message names a rejected RuntimePermissionType, printing the member name, or its
 * number when undefined.
 */
using QuateRen.PelraNex.Mobile.Common.Entities;

namespace QuateRen.PelraNex.Mobile.Common.Exceptions
{
  public class InvalidRuntimePermissionTypeException : Exception
  {
    public InvalidRuntimePermissionTypeException(CommonMobileEnumValues.RuntimePermissionType permissionType)
      : base($"Nem érvényes {nameof(CommonMobileEnumValues.RuntimePermissionType)}: {permissionType}.")
    { }
  }
}
