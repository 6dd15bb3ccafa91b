/*
 * A code-built loading overlay: a dimmed backdrop that blocks taps and cannot be dismissed by
 * tapping, with a centred running activity indicator.
 */
using Mopups.Pages;

namespace QuateRen.PelraNex.Mobile.Common.Views.Popups;

public class LoadingPopupPage : PopupPage
{
    public LoadingPopupPage()
	{
        // Together these mean a tap outside the spinner neither reaches the page below nor closes
        // the popup.
        BackgroundInputTransparent = false;
        CloseWhenBackgroundIsClicked = false;

        // ARGB with alpha 0x22 (34 of 255) over black dims the page behind without hiding it.
        BackgroundColor = Color.FromArgb("#22000000");

        VerticalStackLayout layout = new()
        {
            HorizontalOptions = LayoutOptions.Center,
            VerticalOptions = LayoutOptions.Center,
            Children =
                {
                    new ActivityIndicator()
                    {
                        HorizontalOptions = LayoutOptions.Center,
                        VerticalOptions = LayoutOptions.Center,
                        IsRunning = true
                    }
                }
        };

        Content = layout;
    }
}
