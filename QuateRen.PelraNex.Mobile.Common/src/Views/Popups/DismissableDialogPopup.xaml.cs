/*
 * Shows a popup dialog with a title, body and single agree button, then reports how it closed. The
 * constructor stores a caller-supplied identifier and the three texts. Either the button handler
 * or DismissDialog raises OnResult with that identifier, an outcome and the popup itself, then
 * removes the page from the popup stack.
 */
using System;
using QuateRen.PelraNex.Mobile.Common.Entities;
using Mopups.Services;
using Label = Microsoft.Maui.Controls.Label;

namespace QuateRen.PelraNex.Mobile.Common.Views.Popups;

public partial class DismissableDialogPopup
{
    private Guid _identifier;

    public DismissableDialogPopup(Guid identifier, string headerText, string bodyText, string yes)
    {
        InitializeComponent();

        _identifier = identifier;

        TitleText = headerText;
        BodyText = bodyText;
        AgreeText = yes;

    }
    /// <summary>
    /// Invoked before the page is removed, so handlers run while the popup is still on the stack.
    /// </summary>
    public event Action<Guid, CommonMobileEnumValues.MultiPurposeDialogResult, object>? OnResult;

    /// <summary>
    /// Reports Dismissed rather than Yes; being async void, failures while removing the page never
    /// reach the caller.
    /// </summary>
    public async void DismissDialog()
    {
        OnResult?.Invoke(_identifier, CommonMobileEnumValues.MultiPurposeDialogResult.Dismissed, this);

        // Close the popup page
        await MopupService.Instance.RemovePageAsync(this);
    }

    private async void YesButton_Clicked(object sender, EventArgs e)
    {
        OnResult?.Invoke(_identifier, CommonMobileEnumValues.MultiPurposeDialogResult.Yes, this);

        // Close the popup page
        await MopupService.Instance.RemovePageAsync(this);
    }

    public static readonly BindableProperty TitleTextProperty =
        BindableProperty.Create(nameof(TitleText), typeof(string), typeof(DismissableDialogPopup));

    /// <summary>
    /// Bindable property for the header text.
    /// </summary>
    public string TitleText
    {
        get => (string)GetValue(TitleTextProperty);
        set => SetValue(TitleTextProperty, value);
    }

    public static readonly BindableProperty BodyTextProperty =
        BindableProperty.Create(nameof(BodyText), typeof(string), typeof(DismissableDialogPopup));

    /// <summary>
    /// Bindable property for the body text.
    /// </summary>
    public string BodyText
    {
        get => (string)GetValue(BodyTextProperty);
        set => SetValue(BodyTextProperty, value);
    }

    /// <summary>
    /// Unlike the title and body, backed by a plain field, raising PropertyChanged only when the
    /// value differs.
    /// </summary>
    private string _agreeText;

    public string AgreeText
    {
        get => _agreeText;
        set
        {
            if (_agreeText == value) return;
            _agreeText = value;
            OnPropertyChanged();
        }
    }
}
