/*
 * Driver invitation outcomes numbered 1 to 8: success first, then cases about self-invitation,
 * existing company ties, registration state or a repeated invite.
 */
using QuateRen.PelraNex.CodeBackBone;

namespace QuateRen.PelraNex.ServiceData.DTOs.DriverRegistration
{
  public enum DriverInvitationResult
  {
    SuccessfulInvitation = 1,
    SelfInvitationRegistrationNeeded = 2,
    DriverAssignedToAnotherCompany = 3,
    DriverAlreadyWorksForCompany = 4,
    InviteeIsNotDriver = 5,
    DriverHasWrongRegistrationState = 6,
    AlreadyInvited = 7,
    SelfInvitationRegistrationNotNeeded =8
  }
}
