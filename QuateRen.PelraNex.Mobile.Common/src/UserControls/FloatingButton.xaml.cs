/*
 * Backs a floating button view built from its XAML markup. It exposes a badge flag, icon and
 * background image names, and a tap command, each stored through MAUI's bindable property system
 * so bindings can read and write them.
 */
namespace QuateRen.PelraNex.Mobile.Common.UserControls;

public partial class FloatingButton : ContentView
{
    /// <summary>
    /// All four properties use TwoWay as their default binding mode, so a plain binding also pushes
    /// changes back to its source.
    /// </summary>
    public static BindableProperty HasBadgeProperty =
        BindableProperty.Create(nameof(HasBadge), typeof(bool), typeof(FloatingButton), false, BindingMode.TwoWay);

    public static BindableProperty IconSourceProperty =
       BindableProperty.Create(nameof(IconSource), typeof(string), typeof(FloatingButton), null, BindingMode.TwoWay);

	/// <summary>
	/// Unlike the icon, which defaults to null, the background falls back to floating_button_bg.png
	/// when never set.
	/// </summary>
	public static BindableProperty BackgroundSourceProperty =
       BindableProperty.Create(nameof(BackgroundSource), typeof(string), typeof(FloatingButton), "floating_button_bg.png", BindingMode.TwoWay);

    public static BindableProperty TappedCommandProperty =
        BindableProperty.Create(nameof(TappedCommand), typeof(Command), typeof(FloatingButton), null, BindingMode.TwoWay);

    public FloatingButton()
	{
		// Builds the child views declared in the XAML.
		InitializeComponent();
	}

	public bool HasBadge
	{
		get { return (bool)GetValue(HasBadgeProperty); }
		set { SetValue(HasBadgeProperty, value); }
	}

    public string IconSource
    {
        get { return (string)GetValue(IconSourceProperty); }
        set { SetValue(IconSourceProperty, value); }
    }

	public string BackgroundSource
    {
        get { return (string)GetValue(BackgroundSourceProperty); }
        set { SetValue(BackgroundSourceProperty, value); }
    }

    /// <summary>
    /// Null until set; the getter casts the stored value back to Command.
    /// </summary>
    public Command TappedCommand
    {
        get { return (Command)GetValue(TappedCommandProperty); }
        set { SetValue(TappedCommandProperty, value); }
    }
}
