/*
 * Shows four dots for a typed code. Each change of CodeString runs a change callback that works
 * out which dot images show the filled picture and which show the unfilled one. When the code
 * reaches four characters, the control runs OnCompletedCommand if it can execute and then takes
 * focus off codeEntry. A tap or a call to FocusToEntry gives focus back to the entry.
 */
using System.Collections.Generic;
using Microsoft.Maui.Controls;

namespace QuateRen.PelraNex.Mobile.Common.UserControls;

public partial class Code : ContentView
{
    public Code()
    {
        InitializeComponent();
    }

    public void FocusToEntry()
    {
        this.codeEntry.Focus();
    }

    /// <summary>
    /// Called by the bindable property system after CodeString changes; the type test skips any
    /// other owner.
    /// </summary>
    private static void OnCodePropertyChanged(BindableObject bindable, object oldValue, object newValue)
    {
        if (bindable is Code self)
        {
            self.AdjustCodeDots();
        }
    }

    /// <summary>
    /// The binding is TwoWay by default, so a value set on the control also reaches a bound source.
    /// </summary>
    public static BindableProperty CodeStringProperty = BindableProperty.Create(
    propertyName: "CodeString",
    returnType: typeof(string),
    declaringType: typeof(Code),
    defaultValue: default(string),
    defaultBindingMode: BindingMode.TwoWay,
    propertyChanged: OnCodePropertyChanged);

    public string CodeString
    {
        get { return (string)GetValue(CodeStringProperty); }
        set { SetValue(CodeStringProperty, value); }
    }

    public static BindableProperty OnCompletedCommandProperty = BindableProperty.Create(
    propertyName: "OnCompletedCommand",
    returnType: typeof(Command),
    declaringType: typeof(Code),
    defaultValue: default(Command),
    defaultBindingMode: BindingMode.OneWay);

    public Command OnCompletedCommand
    {
        get { return (Command)GetValue(OnCompletedCommandProperty); }
        set { SetValue(OnCompletedCommandProperty, value); }
    }

    void AdjustCodeDots()
    {
        var allCodes = new List<Image>
        {
            this.firstCode, this.secondCode, this.thirdCode, this.fourthCode
        };
        var filled = new List<Image>();
        // A null CodeString gives a null length, which matches no case, and so do 0 and lengths
        // above 4, so every dot stays unfilled. For example, "12" fills the first two dots and
        // "12345" fills none.
        switch (CodeString?.Length)
        {
            case 1:
                filled.AddRange(new Image[] { this.firstCode });
                break;
            case 2:
                filled.AddRange(new Image[] { this.firstCode, this.secondCode });
                break;
            case 3:
                filled.AddRange(new Image[] { this.firstCode, this.secondCode, this.thirdCode });
                break;
            case 4:
                filled.AddRange(new Image[] { this.firstCode, this.secondCode, this.thirdCode, this.fourthCode });
                // The command is optional: it runs only when it is set and CanExecute allows it,
                // and it runs before the entry loses focus.
                if (OnCompletedCommand?.CanExecute(null) == true)
                {
                    OnCompletedCommand.Execute(null);
                }
                this.codeEntry.Unfocus();
                break;
        }
        foreach (Image image in allCodes)
        {
            image.Source = filled.Contains(image) ? "code_filled.png" : "code_unfilled.png";
        }
    }

    private void TapGestureRecognizer_Tapped(object sender, TappedEventArgs e)
    {
        this.codeEntry.Focus();
    }
}
