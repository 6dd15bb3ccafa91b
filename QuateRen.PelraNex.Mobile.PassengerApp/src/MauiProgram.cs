using CommunityToolkit.Maui;

namespace QuateRen.PelraNex.Mobile.PassengerApp;

public static class MauiProgram
{
    public static MauiApp CreateMauiApp()
    {
        var builder = MauiApp.CreateBuilder();
        builder
            .UseMauiApp<App>()
            .UseMauiCommunityToolkit()
            .ConfigureMauiHandlers(handlers =>
            {
                handlers.AddHandler<UserControls.CustomMap, Handlers.CustomMapHandler>();
            })
            .RegisterFirebaseServices(options =>
             {
#if __IOS__
                  options.RequestAuthorizationOptions = Plugin.FirebasePushNotifications.Platforms.AuthorizationOptions.Alert | Plugin.FirebasePushNotifications.Platforms.AuthorizationOptions.Sound | Plugin.FirebasePushNotifications.Platforms.AuthorizationOptions.Badge;
#elif ANDROID
                 options.AutoInitEnabled = false;
                 options.Android.NotificationActivityType = typeof(MainActivity);
                 options.Android.NotificationChannels = new Plugin.FirebasePushNotifications.Platforms.Channels.NotificationChannelRequest[]{
                         new Plugin.FirebasePushNotifications.Platforms.Channels.NotificationChannelRequest{
                             ChannelId = "default_channel_id",
                             ChannelName = "Default Channel",
                             Description = "The default notification channel",
                             IsDefault = true,
                             LockscreenVisibility = Android.App.NotificationVisibility.Public,
                             Importance = Android.App.NotificationImportance.High
                         }
                     };
#endif
             })
            .ConfigureFonts(fonts =>
            {
                fonts.AddFont("OpenSans-Regular.ttf", "OpenSansRegular");
                fonts.AddFont("OpenSans-Semibold.ttf", "OpenSansSemibold");

                fonts.AddFont("senregular.otf", "SenRegular");
                fonts.AddFont("senbold.otf", "SenSemibold");
            });

        Microsoft.Maui.Handlers.ElementHandler.ElementMapper.AppendToMapping("Custom", (handler, view) =>
        {
            if (view is Common.UserControls.CustomEntry)
            {
                Common.Platforms.ElementMappers.CustomEntryElementMapper.Map(handler, view);
            }
            else if (view is Common.UserControls.CustomPicker)
            {
                Common.Platforms.ElementMappers.CustomPickerElementMapper.Map(handler, view);
            }
        });

        return builder.Build();
    }
}
