/*
 * Two errors that block customer registration: a deleted profile or an already activated one.
 */
namespace QuateRen.PelraNex.ServiceData.DTOs.CustomerRegistration
{
  public enum RegistrationBlockingErrorCode
  {
    ProfileDeleted = 1,
    ProfileAlreadyActivated = 2
  }
}
