/*
 * One Button carries the text, image and command, and a red dot label beside it shows or hides
 * with HasBadge. All inner bindings point at the MenuItem itself, so callers set or bind these
 * properties on the control.
 */
using System.Windows.Input;

namespace QuateRen.PelraNex.Mobile.Common.UserControls
{
    /// <summary>
    /// A menu entry: icon and text on one button, with a dot when something new waits there.
    /// </summary>
    public class MenuItem : ContentView
    {
        public static readonly BindableProperty TextProperty = BindableProperty.Create(nameof(Text), typeof(string), typeof(MenuItem));
        public static readonly BindableProperty IconSourceProperty = BindableProperty.Create(nameof(IconSource), typeof(ImageSource), typeof(MenuItem));
        public static readonly BindableProperty TappedCommandProperty = BindableProperty.Create(nameof(TappedCommand), typeof(ICommand), typeof(MenuItem));
        /// <summary>
        /// No default is given, so HasBadge starts false and the dot stays hidden until set.
        /// </summary>
        public static readonly BindableProperty HasBadgeProperty = BindableProperty.Create(nameof(HasBadge), typeof(bool), typeof(MenuItem));

        public MenuItem()
        {
            var button = new Button();
            button.SetBinding(Button.TextProperty, new Binding(nameof(Text), source: this));
            button.SetBinding(Button.ImageSourceProperty, new Binding(nameof(IconSource), source: this));
            // The tap reaches the view model only through TappedCommand; with none bound, the
            // button does nothing when pressed.
            button.SetBinding(Button.CommandProperty, new Binding(nameof(TappedCommand), source: this));

            // The badge is a fixed red character, centred vertically against the button.
            var badge = new Label { Text = "\u25CF", TextColor = Colors.Red, VerticalOptions = LayoutOptions.Center };
            // IsVisibleProperty here is set on the badge label, not on the MenuItem, so the button
            // stays visible either way.
            badge.SetBinding(IsVisibleProperty, new Binding(nameof(HasBadge), source: this));

            Content = new HorizontalStackLayout { Spacing = 5, Children = { button, badge } };
        }

        public string Text
        {
            get => (string)GetValue(TextProperty);
            set => SetValue(TextProperty, value);
        }

        public ImageSource IconSource
        {
            get => (ImageSource)GetValue(IconSourceProperty);
            set => SetValue(IconSourceProperty, value);
        }

        public ICommand TappedCommand
        {
            get => (ICommand)GetValue(TappedCommandProperty);
            set => SetValue(TappedCommandProperty, value);
        }

        public bool HasBadge
        {
            get => (bool)GetValue(HasBadgeProperty);
            set => SetValue(HasBadgeProperty, value);
        }
    }
}
