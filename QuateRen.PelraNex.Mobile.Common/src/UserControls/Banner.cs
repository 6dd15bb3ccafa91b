/*
 * A composite view built in code: an image sits beside a stacked bold title and description. Each
 * inner view is bound to the control's own bindable properties, so setting Title, Description or
 * IconSource on a Banner updates the inner views.
 */
namespace QuateRen.PelraNex.Mobile.Common.UserControls
{
    /// <summary>
    /// A notice strip: icon, title and description.
    /// </summary>
    public class Banner : ContentView
    {
        public static readonly BindableProperty TitleProperty = BindableProperty.Create(nameof(Title), typeof(string), typeof(Banner));
        public static readonly BindableProperty DescriptionProperty = BindableProperty.Create(nameof(Description), typeof(string), typeof(Banner));
        public static readonly BindableProperty IconSourceProperty = BindableProperty.Create(nameof(IconSource), typeof(ImageSource), typeof(Banner));

        public Banner()
        {
            // The fixed 24×24 size holds the icon's space whether or not IconSource is set.
            var icon = new Image { WidthRequest = 24, HeightRequest = 24, VerticalOptions = LayoutOptions.Center };
            // source: this makes the bindings read the Banner itself rather than the inherited
            // BindingContext; without it the inner views would look for these names on the page's
            // view model.
            icon.SetBinding(Image.SourceProperty, new Binding(nameof(IconSource), source: this));
            var titleLabel = new Label { FontAttributes = FontAttributes.Bold };
            titleLabel.SetBinding(Label.TextProperty, new Binding(nameof(Title), source: this));
            var descriptionLabel = new Label();
            descriptionLabel.SetBinding(Label.TextProperty, new Binding(nameof(Description), source: this));

            Content = new HorizontalStackLayout { Spacing = 10, Children = { icon, new VerticalStackLayout { Children = { titleLabel, descriptionLabel } } } };
        }

        public string Title
        {
            get => (string)GetValue(TitleProperty);
            set => SetValue(TitleProperty, value);
        }

        public string Description
        {
            get => (string)GetValue(DescriptionProperty);
            set => SetValue(DescriptionProperty, value);
        }

        public ImageSource IconSource
        {
            get => (ImageSource)GetValue(IconSourceProperty);
            set => SetValue(IconSourceProperty, value);
        }
    }
}
