/*
 * Shows Android toasts, either for plain text or for translation keys resolved in the current
 * culture through TranslationManager. Every public method ends in Display, which drops null or
 * blank text and posts the toast through the MAUI dispatcher so it is created on the UI thread.
 */
using System;
using Android.Widget;
using QuateRen.PelraNex.Mobile.Common.Interfaces;
using QuateRen.PelraNex.Mobile.Common.Logging;
using QuateRen.PelraNex.Mobile.Common.Managers;
using Microsoft.Maui.ApplicationModel;
using Microsoft.Maui.Controls;
using Microsoft.Maui.Dispatching;

namespace QuateRen.PelraNex.Mobile.Common.Platforms.Androidd.Services
{
    public class ToastDisplayer: IToastDisplayer
    {
        public void DisplayShort(string text)
        {
            Display(text, ToastLength.Short);
        }

        public void DisplayShortByTranslationKey(string translationKey)
        {
            DisplayShort(TranslationManager.InstanceInIOCContainer.GetTranslationByKeyForCurrentCulture(translationKey));
        }

        public void DisplayShortAtTopByTranslationKey(string translationKey)
        {
            // No gravity is set, so this toast appears at the default position, the same as
            // DisplayShortByTranslationKey.
            DisplayShortByTranslationKey(translationKey);
        }

        public void DisplayLong(string text)
        {
            Display(text, ToastLength.Long);
        }

        public void DisplayLongByTranslationKey(string translationKey)
        {
            DisplayLong(TranslationManager.InstanceInIOCContainer.GetTranslationByKeyForCurrentCulture(translationKey));
        }

        private void Display(string text, ToastLength duration)
        {
            try
            {
                // Returning early here means a key that translates to blank text shows no toast.
                if (string.IsNullOrWhiteSpace(text) == true)
                {
                    return;
                }
                // Exceptions thrown inside the dispatched lambda occur later on the UI thread and
                // are not caught by this try block.
                Application.Current.Dispatcher.Dispatch(() =>
                {
                    Toast.MakeText(Platform.CurrentActivity, text, duration).Show();
                });
            }
            catch (Exception e)
            {
                MobileLogger.Instance.LogException(e, $"{nameof(ToastDisplayer)} at {nameof(Display)}: {nameof(text)}={text}, {nameof(duration)}={duration}");
            }
        }
    }
}
