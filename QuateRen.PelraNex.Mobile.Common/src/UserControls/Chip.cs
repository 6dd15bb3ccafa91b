/*
 * Lays out a 16×16 icon and a label inside a padded Border, with both inner views bound to the
 * Chip's own Text and IconSource properties, so callers set or bind these on the Chip itself.
 */
namespace QuateRen.PelraNex.Mobile.Common.UserControls
{
    /// <summary>
    /// A small rounded label with an icon.
    /// </summary>
    public class Chip : ContentView
    {
        public static readonly BindableProperty TextProperty = BindableProperty.Create(nameof(Text), typeof(string), typeof(Chip));
        public static readonly BindableProperty IconSourceProperty = BindableProperty.Create(nameof(IconSource), typeof(ImageSource), typeof(Chip));

        public Chip()
        {
            var icon = new Image { WidthRequest = 16, HeightRequest = 16 };
            // Binding with source: this reads the Chip's properties rather than the inherited
            // BindingContext.
            icon.SetBinding(Image.SourceProperty, new Binding(nameof(IconSource), source: this));
            var label = new Label { VerticalOptions = LayoutOptions.Center };
            label.SetBinding(Label.TextProperty, new Binding(nameof(Text), source: this));

            // Thickness(10, 5) pads 10 on the left and right and 5 on the top and bottom.
            Content = new Border { Padding = new Thickness(10, 5), Content = new HorizontalStackLayout { Spacing = 5, Children = { icon, label } } };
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
    }
}
