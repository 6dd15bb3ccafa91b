/*
 * Notification handling states numbered from 1, so the default value 0 matches no member.
 */
namespace QuateRen.PelraNex.Mobile.Common.Entities
{
    public enum NotificationHandlingState
    {
        CanFullyHandle = 1,
        NotificationDisplayed = 2,
        Handled = 3
    }
}
