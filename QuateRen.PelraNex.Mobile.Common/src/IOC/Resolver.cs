/*
 * Static entry point to the app's IResolver; SetResolver must run before any Resolve call.
 */
using QuateRen.PelraNex.Mobile.Common.Interfaces;

namespace QuateRen.PelraNex.Mobile.Common.IOC
{
    public static class Resolver
    {
        private static IResolver _resolver;

        public static void SetResolver(IResolver resolver) => _resolver = resolver;

        public static T Resolve<T>() where T : class => _resolver.Resolve<T>();
    }
}
