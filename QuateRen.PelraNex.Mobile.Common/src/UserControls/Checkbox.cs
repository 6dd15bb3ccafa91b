/*
 * Pairs a platform CheckBox with a tappable Label; both feed the one IsChecked property, which the
 * inner CheckBox mirrors through a two-way binding.
 */
namespace QuateRen.PelraNex.Mobile.Common.UserControls
{
    /// <summary>
    /// A check box with its text; IsChecked binds two-way.
    /// </summary>
    public class Checkbox : ContentView
    {
        /// <summary>
        /// TwoWay is the default mode, so outer bindings to IsChecked push changes back to their
        /// source without setting Mode.
        /// </summary>
        public static readonly BindableProperty IsCheckedProperty = BindableProperty.Create(nameof(IsChecked), typeof(bool), typeof(Checkbox), false, BindingMode.TwoWay);
        public static readonly BindableProperty TextProperty = BindableProperty.Create(nameof(Text), typeof(string), typeof(Checkbox));

        public Checkbox()
        {
            var checkBox = new CheckBox();
            checkBox.SetBinding(CheckBox.IsCheckedProperty, new Binding(nameof(IsChecked), BindingMode.TwoWay, source: this));
            var label = new Label { VerticalOptions = LayoutOptions.Center };
            label.SetBinding(Label.TextProperty, new Binding(nameof(Text), source: this));
            // Tapping the text flips IsChecked, and the binding carries the new state into the
            // inner CheckBox.
            label.GestureRecognizers.Add(new TapGestureRecognizer { Command = new Command(() => IsChecked = !IsChecked) });

            Content = new HorizontalStackLayout { Children = { checkBox, label } };
        }

        public bool IsChecked
        {
            get => (bool)GetValue(IsCheckedProperty);
            set => SetValue(IsCheckedProperty, value);
        }

        public string Text
        {
            get => (string)GetValue(TextProperty);
            set => SetValue(TextProperty, value);
        }
    }
}
