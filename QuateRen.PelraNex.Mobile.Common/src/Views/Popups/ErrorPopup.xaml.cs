/*
 * A Mopups popup that shows an error title and message; the constructor copies its two strings
 * into bindable properties so the XAML loaded by InitializeComponent can bind to them.
 */
using Mopups.Pages;

namespace QuateRen.PelraNex.Mobile.Common.Views.Popups;

public partial class ErrorPopup : PopupPage
{
    /// <summary>
    /// No default value is given, so the property stays null until the constructor assigns it.
    /// </summary>
    public static readonly BindableProperty TitleTextProperty = BindableProperty.Create(nameof(TitleText), typeof(string), typeof(ErrorPopup));
    public string TitleText
    {
        get => (string)GetValue(TitleTextProperty);
        set => SetValue(TitleTextProperty, value);
    }

    public static readonly BindableProperty BodyTextProperty = BindableProperty.Create(nameof(BodyText), typeof(string), typeof(ErrorPopup));
    public string BodyText
    {
        get => (string)GetValue(BodyTextProperty);
        set => SetValue(BodyTextProperty, value);
    }

    public ErrorPopup(string title, string body)
    {
        InitializeComponent();

        TitleText = title;
        BodyText  = body;
    }
}
