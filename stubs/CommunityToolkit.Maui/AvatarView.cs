// Stands in for CommunityToolkit.Maui.Views.AvatarView of the .NET MAUI Community Toolkit: a bordered view showing a text (initials) over an image.
[assembly: XmlnsDefinition("http://schemas.microsoft.com/dotnet/2022/maui/toolkit", "CommunityToolkit.Maui.Views")]

namespace CommunityToolkit.Maui.Views;

public class AvatarView : Border
{
    public static readonly BindableProperty TextProperty = BindableProperty.Create(nameof(Text), typeof(string), typeof(AvatarView), "?",
        propertyChanged: (b, _, n) => ((AvatarView)b)._label.Text = (string)n);

    public static readonly BindableProperty TextColorProperty = BindableProperty.Create(nameof(TextColor), typeof(Color), typeof(AvatarView), null,
        propertyChanged: (b, _, n) => ((AvatarView)b)._label.TextColor = (Color)n);

    public static readonly BindableProperty FontSizeProperty = BindableProperty.Create(nameof(FontSize), typeof(double), typeof(AvatarView), 14d,
        propertyChanged: (b, _, n) => ((AvatarView)b)._label.FontSize = (double)n);

    public static readonly BindableProperty ImageSourceProperty = BindableProperty.Create(nameof(ImageSource), typeof(ImageSource), typeof(AvatarView), null,
        propertyChanged: (b, _, n) => ((AvatarView)b)._image.Source = (ImageSource)n);

    public static readonly BindableProperty BorderColorProperty = BindableProperty.Create(nameof(BorderColor), typeof(Color), typeof(AvatarView), null,
        propertyChanged: (b, _, n) => ((AvatarView)b).Stroke = n is Color color ? new SolidColorBrush(color) : null);

    private readonly Label _label = new() { Text = "?", FontSize = 14, HorizontalTextAlignment = TextAlignment.Center, VerticalTextAlignment = TextAlignment.Center };
    private readonly Image _image = new() { Aspect = Aspect.AspectFill };

    /// <summary>
    /// The image and the label both stay in the grid, the label on top, so the text shows over a
    /// set image; the toolkit's AvatarView swaps its content to the image instead.
    /// </summary>
    public AvatarView() => Content = new Grid { Children = { _image, _label } };

    public string Text
    {
        get => (string)GetValue(TextProperty);
        set => SetValue(TextProperty, value);
    }

    public Color TextColor
    {
        get => (Color)GetValue(TextColorProperty);
        set => SetValue(TextColorProperty, value);
    }

    public double FontSize
    {
        get => (double)GetValue(FontSizeProperty);
        set => SetValue(FontSizeProperty, value);
    }

    public ImageSource ImageSource
    {
        get => (ImageSource)GetValue(ImageSourceProperty);
        set => SetValue(ImageSourceProperty, value);
    }

    public Color BorderColor
    {
        get => (Color)GetValue(BorderColorProperty);
        set => SetValue(BorderColorProperty, value);
    }
}
