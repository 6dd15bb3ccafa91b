/*
 * Moves keyboard focus between the view's from-address and to-address entries whenever a bound
 * focus-mode value changes, and sets the Android soft keyboard to resize the window. The
 * constructor binds EntryFocusMode two-way to FocusedEntryMode on the binding context, so changing
 * that value runs the static change callback, which focuses the matching entry. Errors while
 * focusing are logged and not rethrown.
 */
using System;
using QuateRen.PelraNex.Mobile.Common.Logging;
using QuateRen.PelraNex.Mobile.Common.Views;
using QuateRen.PelraNex.Mobile.PassengerApp.Entites;

using Microsoft.Maui.Controls;

using static QuateRen.PelraNex.Mobile.PassengerApp.Entites.PassengerAppEnumValues;

namespace QuateRen.PelraNex.Mobile.PassengerApp.Views;

public partial class RoutePlannerView : ViewBase
{
    public static readonly BindableProperty EntryFocusModeProperty = BindableProperty.Create(
    propertyName: nameof(EntryFocusMode),
    returnType: typeof(RoutePlannerFocusMode),
    declaringType: typeof(RoutePlannerView),
    defaultValue: RoutePlannerFocusMode.None,
    defaultBindingMode: BindingMode.TwoWay,
    propertyChanged: OnEntryFocusModeChanged);

    public RoutePlannerView()
    {
        InitializeComponent();
        // The binding source is whatever BindingContext holds when the constructor runs.
        this.SetBinding(EntryFocusModeProperty, new Binding
        {
            Path = "FocusedEntryMode",
            Source = BindingContext
        });

        // The dispatched call runs later on the UI thread, and a null activity or window skips it.
        Application.Current.Dispatcher.Dispatch(() =>
        {
            var window = Microsoft.Maui.ApplicationModel.Platform.CurrentActivity?.Window;
#pragma warning disable CA1416 //This call site is reachable on all platforms. 'Window.SetSoftInputMode(int)' is unsupported on: 'ios', 'maccatalyst'
            // With AdjustResize, the window shrinks when the keyboard opens, so the entries can
            // stay visible.
            window?.SetSoftInputMode(Android.Views.SoftInput.AdjustResize);
#pragma warning restore CA1416
        });
    }

    private static void OnEntryFocusModeChanged(BindableObject bindable, object oldValue, object newValue)
    {
        try
        {
            // Values that are not a RoutePlannerFocusMode are ignored.
            if (bindable is RoutePlannerView routePlannerView && newValue is RoutePlannerFocusMode focusMode)
            {
                switch (focusMode)
                {
                    // None leaves the current focus as it is.
                    case RoutePlannerFocusMode.None:
                        break;

                    case RoutePlannerFocusMode.FromAddressEntry:
                        routePlannerView.FromAddressEntry.Focus();
                        break;

                    case RoutePlannerFocusMode.ToAddressEntry:
                        routePlannerView.ToAddressEntry.Focus();
                        break;
                }
            }
        }
        catch (Exception ex)
        {
            MobileLogger.Instance.LogException(ex, $"{nameof(RoutePlannerView)} at {nameof(OnEntryFocusModeChanged)}: {"Could not handle Entry focus mode change"}");
        }
    }

    public RoutePlannerFocusMode EntryFocusMode
    {
        get => (RoutePlannerFocusMode)GetValue(EntryFocusModeProperty);
        set => SetValue(EntryFocusModeProperty, value);
    }

}
