/*
 * Records which notification-bar entry is being handled, when handling began and in what state, as
 * an immutable value.
 */
namespace QuateRen.PelraNex.Mobile.Common.Entities
{
  public class NotificationHandlingRegistry
  {
    public NotificationHandlingRegistry(int notificationBarId, DateTime handlingStarted, NotificationHandlingState state)
    {
      // A number outside the enum, e.g. a cast 99, throws ArgumentException here.
      if (!Enum.IsDefined(typeof(NotificationHandlingState), (object)state)) throw new ArgumentException($"{state} is not a valid value of {nameof(NotificationHandlingState)}.");

      NotificationBarId = notificationBarId;
      HandlingStarted = handlingStarted;
      State = state;
    }

    public int NotificationBarId { get; }
    public DateTime HandlingStarted { get; }
    public NotificationHandlingState State { get; }
  }
}
