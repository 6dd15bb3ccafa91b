// Stand-in for CommunityToolkit.Maui's registration on the app builder: the toolkit's controls need no
// handlers of their own here, so registering only makes the toolkit part of the app.
namespace CommunityToolkit.Maui;

public static class AppBuilderExtensions
{
    public static MauiAppBuilder UseMauiCommunityToolkit(this MauiAppBuilder builder) => builder;
}
