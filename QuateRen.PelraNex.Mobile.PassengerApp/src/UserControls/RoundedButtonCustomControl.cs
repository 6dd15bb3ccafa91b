/*
 * Wraps a MAUI Button and an ActivityIndicator in one Grid and shows one or the other depending on
 * IsBusy. ButtonLabelText, Command and IsBusy are bindable properties on this control, and the
 * inner parts bind to them with this control as the binding source, so a value set on the control
 * reaches the button or spinner. Colour, font size, corner radius, icon and command parameter have
 * no bindable property here; they are passed straight to the inner button.
 */
using System.Windows.Input;
using QuateRen.PelraNex.Mobile.Common.Converters;

namespace QuateRen.PelraNex.Mobile.PassengerApp.UserControls;

/// <summary>
/// A rounded button with an icon and a label; while IsBusy it shows a spinner instead.
/// </summary>
public class RoundedButtonCustomControl : ContentView
{
    public static readonly BindableProperty ButtonLabelTextProperty =
        BindableProperty.Create(nameof(ButtonLabelText), typeof(string), typeof(RoundedButtonCustomControl));

    public static readonly BindableProperty CommandProperty =
        BindableProperty.Create(nameof(Command), typeof(ICommand), typeof(RoundedButtonCustomControl));

    public static readonly BindableProperty IsBusyProperty =
        BindableProperty.Create(nameof(IsBusy), typeof(bool), typeof(RoundedButtonCustomControl), false);

    private readonly Button _button;

    public RoundedButtonCustomControl()
    {
        _button = new Button();
        _button.SetBinding(Button.TextProperty, new Binding(nameof(ButtonLabelText), source: this));
        _button.SetBinding(Button.CommandProperty, new Binding(nameof(Command), source: this));
        // InverseBoolConverter turns IsBusy true into IsVisible false, so the button is hidden
        // while the spinner is shown, and shown while it is hidden.
        _button.SetBinding(IsVisibleProperty, new Binding(nameof(IsBusy), source: this, converter: new InverseBoolConverter()));

        // IsRunning is always true, so only the spinner's visibility follows IsBusy and it
        // animates whenever it is visible.
        var busyIndicator = new ActivityIndicator { IsRunning = true };
        busyIndicator.SetBinding(IsVisibleProperty, new Binding(nameof(IsBusy), source: this));

        // Both children sit in the Grid's single cell, so the spinner takes the button's place
        // rather than appearing next to it.
        Content = new Grid { Children = { _button, busyIndicator } };
    }

    public string ButtonLabelText
    {
        get => (string)GetValue(ButtonLabelTextProperty);
        set => SetValue(ButtonLabelTextProperty, value);
    }

    public ICommand Command
    {
        get => (ICommand)GetValue(CommandProperty);
        set => SetValue(CommandProperty, value);
    }

    public bool IsBusy
    {
        get => (bool)GetValue(IsBusyProperty);
        set => SetValue(IsBusyProperty, value);
    }

    public object CommandParameter
    {
        get => _button.CommandParameter;
        set => _button.CommandParameter = value;
    }

    public Color ButtonLabelColor
    {
        get => _button.TextColor;
        set => _button.TextColor = value;
    }

    public double LabelFontSize
    {
        get => _button.FontSize;
        set => _button.FontSize = value;
    }

    public int CornerRadius
    {
        get => _button.CornerRadius;
        set => _button.CornerRadius = value;
    }

    public ImageSource ButtonIcon
    {
        get => _button.ImageSource;
        set => _button.ImageSource = value;
    }

    public double IconHeightRequest { get; set; }

    public double IconWidthRequest { get; set; }
}
