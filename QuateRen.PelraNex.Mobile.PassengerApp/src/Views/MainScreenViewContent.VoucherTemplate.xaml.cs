/*
 * Builds, in code, the view for one voucher entry: a bordered row with a voucher icon, the voucher
 * name, and its amount and currency side by side. The labels bind to VoucherLite properties on
 * whatever binding context the returned border receives, so one border shows one voucher. A tap
 * runs the selection command of the page's own view model. FindStyle supplies the named styles,
 * looking in the page's resources before the application's.
 */
using QuateRen.PelraNex.Mobile.PassengerApp.Entites.LocalDatabase;
using Microsoft.Maui;
using Microsoft.Maui.Controls;

namespace QuateRen.PelraNex.Mobile.PassengerApp.Views
{
    public partial class MainScreenViewContent
    {
        private Border CreateVoucherItemView()
        {
            var border = new Border
            {
                Style = FindStyle("UnSelectedPaymentMode")
            };

            var tapGesture = new TapGestureRecognizer { NumberOfTapsRequired = 1 };
            // The source is the page, so the command is found on the page's BindingContext rather
            // than on the voucher the row shows.
            tapGesture.SetBinding(TapGestureRecognizer.CommandProperty, new Binding("BindingContext.OnVoucherSelectedCommand", source: this));
            // The path "." passes the row's own binding context, the voucher, as the command
            // parameter.
            tapGesture.SetBinding(TapGestureRecognizer.CommandParameterProperty, new Binding("."));
            border.GestureRecognizers.Add(tapGesture);

            var outerGrid = new Grid
            {
                RowDefinitions = { new RowDefinition(GridLength.Auto) }
            };

            var contentGrid = new Grid
            {
                ColumnDefinitions =
                {
                    new ColumnDefinition(GridLength.Auto),
                    new ColumnDefinition(GridLength.Star)
                },
                ColumnSpacing = 10,
                Padding = new Thickness(10, 5)
            };
            Grid.SetRow(contentGrid, 0);

            var voucherImage = new Image
            {
                Source = ImageSource.FromFile("voucher.png"),
                WidthRequest = 40,
                HeightRequest = 40,
                HorizontalOptions = LayoutOptions.Center,
                VerticalOptions = LayoutOptions.Center
            };
            Grid.SetColumn(voucherImage, 0);
            contentGrid.Children.Add(voucherImage);

            var detailsLayout = new VerticalStackLayout
            {
                VerticalOptions = LayoutOptions.Center
            };
            Grid.SetColumn(detailsLayout, 1);

            var nameLabel = new Label();
            // These bindings have no source, so they resolve against the binding context the
            // border passes down to its children.
            nameLabel.SetBinding(Label.TextProperty, new Binding(nameof(VoucherLite.Name)));
            detailsLayout.Children.Add(nameLabel);

            var amountLayout = new HorizontalStackLayout
            {
                Spacing = 3
            };

            var amountLabel = new Label();
            amountLabel.SetBinding(Label.TextProperty, new Binding(nameof(VoucherLite.Amount)));
            amountLabel.Style = FindStyle("SmallGray");
            amountLayout.Children.Add(amountLabel);

            var currencyLabel = new Label();
            currencyLabel.SetBinding(Label.TextProperty, new Binding(nameof(VoucherLite.Currency)));
            currencyLabel.Style = FindStyle("SmallGray");
            amountLayout.Children.Add(currencyLabel);

            detailsLayout.Children.Add(amountLayout);
            contentGrid.Children.Add(detailsLayout);
            outerGrid.Children.Add(contentGrid);
            border.Content = outerGrid;

            return border;
        }

        private Style FindStyle(string key)
        {
            // A hit in the page's resources skips the application lookup. If Application.Current
            // is null, the comparison with true yields false instead of throwing.
            if (Resources.TryGetValue(key, out var value) || Application.Current?.Resources.TryGetValue(key, out value) == true)
            {
                // A resource under this key that is not a Style yields null.
                return value as Style;
            }

            return null;
        }
    }
}
