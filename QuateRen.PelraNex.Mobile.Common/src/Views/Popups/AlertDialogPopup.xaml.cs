/*
 * Shows a modal popup with a title, a body and an OK button, whose texts come from bindable
 * properties set in the constructor. Tapping OK raises OnResult with the identifier given at
 * construction and this page, then removes the popup from the Mopups stack with animation.
 */
using System;

using Microsoft.Maui.Controls;

using Mopups.Pages;
using Mopups.Services;

namespace QuateRen.PelraNex.Mobile.Common.Views.Popups;

public partial class AlertDialogPopup : PopupPage
{
    #region Bindings

    /// <summary>
    /// Two-way bindable property whose default is null; the XAML can bind to it and write changes
    /// back.
    /// </summary>
    public static readonly BindableProperty TitleTextProperty = 
        BindableProperty.Create(nameof(TitleText),
            typeof(string),
            typeof(AlertDialogPopup),
            default(string),
            BindingMode.TwoWay);

    public static readonly BindableProperty BodyTextProperty =
        BindableProperty.Create(nameof(BodyText),
            typeof(string),
            typeof(AlertDialogPopup),
            default(string),
            BindingMode.TwoWay);

    public static readonly BindableProperty OkTextProperty =
        BindableProperty.Create(nameof(OkText),
            typeof(string),
            typeof(AlertDialogPopup),
            default(string),
            BindingMode.TwoWay);

    /// <summary>
    /// CLR wrapper over the bindable store, so setting it in code updates any XAML bound to the
    /// property.
    /// </summary>
    public string TitleText
    {
        get
        {
            return (string)GetValue(TitleTextProperty);
        }
        set
        {
            SetValue(TitleTextProperty, value);
        }
    }

    public string BodyText
    {
        get
        {
            return (string)GetValue(BodyTextProperty);
        }
        set
        {
            SetValue(BodyTextProperty, value);
        }
    }

    public string OkText
    {
        get
        {
            return (string)GetValue(OkTextProperty);
        }
        set
        {
            SetValue(OkTextProperty, value);
        }
    }

    #endregion


    #region Identifier


    /// <summary>
    /// Set only in the constructor and handed back through OnResult so a listener can tell which
    /// popup answered.
    /// </summary>
    private Guid _identifier;

    public string IdentifierOrHash { get; set; }

    #endregion

    public AlertDialogPopup(Guid identifier, string title, string body, string okbutton)
	{
		// Builds the XAML tree before the bound texts are assigned below.
		InitializeComponent();

        _identifier = identifier;

        TitleText = title;
        BodyText = body;
        OkText = okbutton;
    }
        

    #region Result

    /// <summary>
    /// Handlers receive the identifier and this popup instance as the object argument.
    /// </summary>
    public event Action<Guid, object> OnResult;

    private async void OkButton_Clicked(object sender, EventArgs e)
    {
        // Raised before removal, so handlers run while the popup is still shown; with no
        // subscribers nothing is called.
        OnResult?.Invoke(_identifier, this);

        // async void because it is a button Clicked handler.
        await MopupService.Instance.RemovePageAsync(this, true);
    }

    #endregion
}
