/*
 * Serves as the base page for the app's views. It hides the navigation bar and the iOS safe area,
 * binds the page's Navigation to the binding context, and passes page lifecycle events to a
 * ViewModel binding context. A hardware back press first yields to any open Mopups popup, then
 * goes to BackButtonPressedCommand when OverrideBackButtonPress is set, and otherwise falls back
 * to normal navigation. HasKeyboardOffset sets the soft-input mode on the current Android
 * activity's window, so that mode is shared by every page in the activity, not kept per page.
 */
using QuateRen.PelraNex.Mobile.Common.Constans;
using Microsoft.Maui;
using Microsoft.Maui.ApplicationModel;
using Microsoft.Maui.Controls;
using Mopups.Services;

using QuateRen.PelraNex.Mobile.Common.Converters;
using QuateRen.PelraNex.Mobile.Common.Logging;

namespace QuateRen.PelraNex.Mobile.Common.Views
{
    public class ViewBase : ContentPage
    {
        /// <summary>
        /// Ha ezt bekapcsolod, akkor a hardveres vissza gomb eseménye át lesz adva egy parancsnak
        /// </summary>
        public static readonly BindableProperty OverrideBackButtonPressProperty =
            BindableProperty.Create("OverrideBackButtonPress", typeof(bool), typeof(ViewBase), default(bool));
        /// <summary>
        /// Read only when OverrideBackButtonPress is true, and run with a null parameter.
        /// </summary>
        public static readonly BindableProperty BackButtonPressedCommandProperty =
            BindableProperty.Create("BackButtonPressedCommand", typeof(Command), typeof(ViewBase), default(Command));

        /// <summary>
        /// Ha true értékű ez a property, akkor a billentyűzet kiadása után a felhasználói felület
        /// átméreteződik a billentyűzet magasságának megfelelően
        /// </summary>
        public static readonly BindableProperty HasKeyboardOffsetProperty =
            BindableProperty.Create("HasKeyboardOffset", typeof(bool), typeof(ViewBase), false, propertyChanged: OnHasKeyboardOffsetPropertyChanged);


        public ViewBase()
        {
            NavigationPage.SetHasNavigationBar(this, false);
            Microsoft.Maui.Controls.PlatformConfiguration.iOSSpecific.Page.SetUseSafeArea(On<Microsoft.Maui.Controls.PlatformConfiguration.iOS>(), false);

            // Resets the soft-input mode each time a page is built, so a resize mode left by an
            // earlier page does not carry over. The null-conditional chain skips the call when no
            // activity or window exists.
            Application.Current.Dispatcher.Dispatch(() =>
            {
                Microsoft.Maui.ApplicationModel.Platform.CurrentActivity?.Window?.SetSoftInputMode(Android.Views.SoftInput.AdjustUnspecified);
            });

            // The path is resolved against BindingContext, so a new view model supplies the page's
            // Navigation through NavigationConverter.
            SetBinding(VisualElement.NavigationProperty, new Binding("Navigation", converter: new NavigationConverter()));
            HideSoftInputOnTapped = true;
        }

        protected override void OnAppearing()
        {
            base.OnAppearing();

            // Only a ViewModel binding context is notified; any other context, or null, just gets
            // the base behaviour.
            if (BindingContext != null && BindingContext is ViewModels.ViewModel)
            {
                ((ViewModels.ViewModel)BindingContext).OnViewAppearing();
            }
        }

        protected override void OnDisappearing()
        {
            base.OnDisappearing();

            if (BindingContext != null && BindingContext is ViewModels.ViewModel)
            {
                ((ViewModels.ViewModel)BindingContext).OnViewDisappearing();
            }
        }

        /// <summary>
        /// Returning true tells MAUI the press was handled, so no page is popped.
        /// </summary>
        protected override bool OnBackButtonPressed()
        {
            // Ha van nyitott Popup, akkor a "Back" gomb nem navigál vissza az oldalak között.
            if (MopupService.Instance.PopupStack != null && MopupService.Instance.PopupStack.Count > 0)
            {
                MobileLogger.Instance.LogDebug(nameof(ViewBase), "OnBackButtonPressed: a PopupNavigation PopupStack-jében voltak oldalak, ezért úgy csinálunk, mintha a hardveres visszagombot lekezeltük volna");

                // Álljon meg egyszerűen a hardveres visszagombos esemény lekezelése
                return true;
            }

            // While overriding, the press is swallowed even when the command is null or CanExecute
            // returns false, so nothing runs and the page stays.
            if (OverrideBackButtonPress)
            {
                if (BackButtonPressedCommand != null)
                {
                    if (BackButtonPressedCommand?.CanExecute(null) == true)
                    {
                        BackButtonPressedCommand?.Execute(null);
                    }
                }

                // Ne fusson le a base.OnBackButtonPressed hívás, mivel azzal vissza mennénk a Navigation History-ban majd
                return true;
            }
            else
            {
                return base.OnBackButtonPressed();
            }
        }

        public void FadeInUserControl(View userControlToFadeIn)
        {
            // FadeTo is not awaited, so these helpers return before the animation ends. They
            // change only Opacity, never IsVisible, so a control must already be visible to fade
            // in.
            FadeInUserControl(userControlToFadeIn, CommonMobileConstans.DefaultFadeInAnimationLength, CommonMobileConstans.DefaultEasingForFadeInAnimation);
        }

        public void FadeInUserControl(View userControlToFadeIn, uint animationLength, Easing easingType)
        {
            userControlToFadeIn.FadeTo(1d, animationLength, easingType);
        }

        public void FadeOutUserControl(View userControlToFadeOut)
        {
            FadeOutUserControl(userControlToFadeOut, CommonMobileConstans.DefaultFadeOutAnimationLength, CommonMobileConstans.DefaultEasingForFadeOutAnimation);
        }

        public void FadeOutUserControl(View userControlToFadeOut, uint animationLength, Easing easingType)
        {
            userControlToFadeOut.FadeTo(0d, animationLength, easingType);
        }


        public bool OverrideBackButtonPress
        {
            get
            {
                return (bool)GetValue(OverrideBackButtonPressProperty);
            }
            set
            {
                SetValue(OverrideBackButtonPressProperty, value);
            }
        }

        public Command BackButtonPressedCommand
        {
            get
            {
                return (Command)GetValue(BackButtonPressedCommandProperty);
            }
            set
            {
                SetValue(BackButtonPressedCommandProperty, value);
            }
        }


        /// <summary>
        /// Acts only on a ViewBase given a bool. Setting true queues AdjustResize, which shrinks
        /// the window above the keyboard, and false queues AdjustUnspecified. The callback fires
        /// only on a change, so a page that never sets the default false relies on the
        /// constructor's reset.
        /// </summary>
        private static void OnHasKeyboardOffsetPropertyChanged(BindableObject bindable, object oldValue, object newValue)
        {
            if (bindable is ViewBase someView)
            {
                if (newValue is bool newValueAsBoolean)
                {
                    if (newValueAsBoolean)
                    {
                        Application.Current.Dispatcher.Dispatch(() =>
                        {
                            Microsoft.Maui.ApplicationModel.Platform.CurrentActivity?.Window?.SetSoftInputMode(Android.Views.SoftInput.AdjustResize);
                        });
                    }
                    else
                    {
                        Application.Current.Dispatcher.Dispatch(() =>
                        {
                            Microsoft.Maui.ApplicationModel.Platform.CurrentActivity?.Window?.SetSoftInputMode(Android.Views.SoftInput.AdjustUnspecified);
                        });
                    }
                }
            }
        }

        public bool HasKeyboardOffset
        {
            get
            {
                return (bool)GetValue(HasKeyboardOffsetProperty);
            }
            set
            {
                SetValue(HasKeyboardOffsetProperty, value);
            }
        }
    }
}
