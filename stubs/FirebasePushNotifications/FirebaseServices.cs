// Stands in for the Plugin.FirebasePushNotifications start-up registration (MauiAppBuilder.RegisterFirebaseServices).
using Plugin.FirebasePushNotifications.Model;

namespace Microsoft.Maui.Hosting;

public static class FirebasePushNotificationsMauiAppBuilderExtensions
{
    public static MauiAppBuilder RegisterFirebaseServices(this MauiAppBuilder builder, Action<FirebasePushNotificationOptions> configure)
    {
        // The options are built, handed to configure and dropped; no service is registered, unlike
        // the plugin.
        configure(new FirebasePushNotificationOptions());
        return builder;
    }
}
