/*
 * Builds a row with a back button and a bold title. The button's command and visibility and the
 * label's text are bound to the header's own properties, so a page sets them directly or binds
 * them from its view model.
 */
using System.Windows.Input;

namespace QuateRen.PelraNex.Mobile.Common.UserControls
{
    /// <summary>
    /// Page header: an optional back button and the title.
    /// </summary>
    public class Header : ContentView
    {
        public static readonly BindableProperty TitleProperty = BindableProperty.Create(nameof(Title), typeof(string), typeof(Header));
        public static readonly BindableProperty BackButtonCommandProperty = BindableProperty.Create(nameof(BackButtonCommand), typeof(ICommand), typeof(Header));
        /// <summary>
        /// Defaults to true, so the back button shows unless a page turns it off.
        /// </summary>
        public static readonly BindableProperty HasBackButtonProperty = BindableProperty.Create(nameof(HasBackButton), typeof(bool), typeof(Header), true);

        public Header()
        {
            var backButton = new Button { Text = "<" };
            // With no BackButtonCommand set, the button still shows but runs nothing.
            backButton.SetBinding(Button.CommandProperty, new Binding(nameof(BackButtonCommand), source: this));
            // IsVisibleProperty is the inherited VisualElement property, applied here to the
            // button only, so the title stays visible.
            backButton.SetBinding(IsVisibleProperty, new Binding(nameof(HasBackButton), source: this));

            var titleLabel = new Label { VerticalOptions = LayoutOptions.Center, FontAttributes = FontAttributes.Bold };
            titleLabel.SetBinding(Label.TextProperty, new Binding(nameof(Title), source: this));

            Content = new HorizontalStackLayout { Spacing = 10, Children = { backButton, titleLabel } };
        }

        public string Title
        {
            get => (string)GetValue(TitleProperty);
            set => SetValue(TitleProperty, value);
        }

        public ICommand BackButtonCommand
        {
            get => (ICommand)GetValue(BackButtonCommandProperty);
            set => SetValue(BackButtonCommandProperty, value);
        }

        public bool HasBackButton
        {
            get => (bool)GetValue(HasBackButtonProperty);
            set => SetValue(HasBackButtonProperty, value);
        }
    }
}
