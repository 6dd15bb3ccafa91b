/*
 * Renders a notification to the notification bar from a request and removes one by its integer id.
 */
using QuateRen.PelraNex.Mobile.Common.Entities;

namespace QuateRen.PelraNex.Mobile.Common.Interfaces
{
    public interface INotificationDisplayer
    {
        void RenderToNotificationBar(RenderToNotificationBarRequest request);

        void RemoveFromNotificationBar(int notificationId);
    }
}
