/*
 * RegisterPage pairs a string key with a page type. NavigateTo accepts a key, a Type or a type
 * argument, animates by default and takes extra params arguments.
 */
using System;

namespace QuateRen.PelraNex.Mobile.Common.Interfaces
{
    public interface INavigationService
    {
        void RegisterPage(string pageKey, Type pageType);

        void NavigateTo(string pageKey, bool animated = true, params object[] args);

        void NavigateTo(Type pageType, bool animated = true, params object[] args);

        void NavigateTo<T>(bool animated = true, params object[] args) where T : class;

        void GoBack();

        void GoForward();
    }
}
