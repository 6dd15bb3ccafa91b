/*
 * Maps page keys to page types and pushes a new instance of the chosen type onto the current main
 * page's navigation stack.
 */
using QuateRen.PelraNex.Mobile.Common.Interfaces;

namespace QuateRen.PelraNex.Mobile.Common.Managers
{
    /// <summary>
    /// Pushes registered pages onto the main page's navigation stack.
    /// </summary>
    public class NavigationService : INavigationService
    {
        private readonly Dictionary<string, Type> _pageTypesByKey = new();

        /// <summary>
        /// Read on every call, so a MainPage replaced later is the one used.
        /// </summary>
        private static INavigation Navigation => Application.Current.MainPage.Navigation;

        /// <summary>
        /// Registering the same key again replaces its type.
        /// </summary>
        public void RegisterPage(string pageKey, Type pageType) => _pageTypesByKey[pageKey] = pageType;

        /// <summary>
        /// An unregistered key throws KeyNotFoundException from the dictionary lookup.
        /// </summary>
        public void NavigateTo(string pageKey, bool animated = true, params object[] args) => NavigateTo(_pageTypesByKey[pageKey], animated, args);

        public void NavigateTo(Type pageType, bool animated = true, params object[] args)
        {
            // With no arguments, null is passed and the parameterless constructor is used. The
            // push is not awaited, so NavigateTo returns before the page appears.
            Navigation.PushAsync((Page)Activator.CreateInstance(pageType, args is { Length: > 0 } ? args : null), animated);
        }

        public void NavigateTo<T>(bool animated = true, params object[] args) where T : class => NavigateTo(typeof(T), animated, args);

        public void GoBack() => Navigation.PopAsync();

        /// <summary>
        /// A navigation stack keeps no forward history.
        /// </summary>
        public void GoForward() => throw new NotSupportedException();
    }
}
