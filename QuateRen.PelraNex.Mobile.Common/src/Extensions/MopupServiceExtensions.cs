/*
 * Removes the popup of type T that comes last in the Mopups PopupStack order. When the stack holds
 * no popup of that type, it returns an already completed task.
 */
using QuateRen.PelraNex.Mobile.Common.Logging;
using Mopups.Interfaces;
using Mopups.Pages;
using System;
using System.Linq;
using System.Threading.Tasks;

namespace QuateRen.PelraNex.Mobile.Common.Extensions
{

    public static class MopupServiceExtensions
    {
        /// <summary>
        /// Null is returned on error, so a caller that awaits the result
        /// directly gets a NullReferenceException.
        /// </summary>
        public static Task PopLastByTypeAsync<T>(this IPopupNavigation navigation, bool animate = true)
        {
            try
            {
                // The test is "p is T", so pages of types derived from T also match.
                var popups = navigation.PopupStack.Where(p => p is T);
                if (popups == null || popups.Count() == 0)
                    return Task.CompletedTask;

                var last = popups.Last();
                // The removal task is returned without being awaited. A failure inside that task
                // reaches the caller and is not caught by this catch block; only exceptions thrown
                // while starting the removal are caught here.
                return navigation.RemovePageAsync(last, animate);
            }
            catch (Exception ex)
            {
                MobileLogger.Instance.LogException(ex, $"MopupServiceExtensions at PopLastByTypeAsync: exception");
            }

            return null;
        }
    }

}
