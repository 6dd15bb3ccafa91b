// Stands in for the Plugin.FirebasePushNotifications options; the app sets its members only in the iOS/Android branches.
namespace Plugin.FirebasePushNotifications.Model;

public class FirebasePushNotificationOptions
{
}
