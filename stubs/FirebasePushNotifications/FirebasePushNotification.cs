// Stands in for the Plugin.FirebasePushNotifications push service: it issues a token on registration and raises
// NotificationReceived / NotificationOpened when the host delivers a message (Receive / Open).
namespace Plugin.FirebasePushNotifications;

public interface IFirebasePushNotification
{
    string Token { get; }

    event EventHandler<FirebasePushNotificationDataEventArgs> NotificationReceived;

    event EventHandler<FirebasePushNotificationDataEventArgs> NotificationOpened;

    Task RegisterForPushNotificationsAsync();
}

public static class CrossFirebasePushNotification
{
    public static IFirebasePushNotification Current => FirebasePushNotification.Instance;
}

public class FirebasePushNotificationDataEventArgs(IDictionary<string, object> data) : EventArgs
{
    public IDictionary<string, object> Data { get; } = data;
}

public sealed class FirebasePushNotification : IFirebasePushNotification
{
    public static FirebasePushNotification Instance { get; } = new();

    public string Token { get; private set; }

    public event EventHandler<FirebasePushNotificationDataEventArgs> NotificationReceived;

    public event EventHandler<FirebasePushNotificationDataEventArgs> NotificationOpened;

    public Task RegisterForPushNotificationsAsync()
    {
        // The token is made locally from two random GUIDs and kept for later calls; the plugin
        // gets it from Firebase.
        Token ??= $"{Guid.NewGuid():N}{Guid.NewGuid():N}";
        return Task.CompletedTask;
    }

    public void Receive(IDictionary<string, object> data) => NotificationReceived?.Invoke(this, new(data));

    public void Open(IDictionary<string, object> data) => NotificationOpened?.Invoke(this, new(data));
}
