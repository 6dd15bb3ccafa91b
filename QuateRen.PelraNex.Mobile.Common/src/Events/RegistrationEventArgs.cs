/*
 * Event arguments that hand a RegistrationData instance, fixed at construction, to event handlers.
 */
using QuateRen.PelraNex.Mobile.Common.Entities;

namespace QuateRen.PelraNex.Mobile.Common.Events
{
  public class RegistrationEventArgs : EventArgs
  {
    public RegistrationData RegistrationData { get; }

    public RegistrationEventArgs(RegistrationData registrationData)
    {
      RegistrationData = registrationData;
    }
  }
}
