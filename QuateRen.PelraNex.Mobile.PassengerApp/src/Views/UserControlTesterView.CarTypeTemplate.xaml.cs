/*
 * Builds a car-type card in code, with an image above a name label and a seat-count label, stacked
 * vertically. LoadDataTemplate creates the layout and gets each label's style by key through
 * FindStaticResource. That lookup checks the resources of the elements in parentValues first, then
 * the application's resources.
 */
namespace QuateRen.PelraNex.Mobile.PassengerApp.Views;

using System.Collections.Generic;
using CommunityToolkit.Maui.Views;
using QuateRen.PelraNex.Mobile.Common;
using QuateRen.PelraNex.Mobile.Common.UserControls;
using Microsoft.Maui.Controls;
using Mopups.Pages;

public partial class UserControlTesterView : ContentPage
{
        private sealed partial class di
        {
                /// <summary>
                /// Each call returns a new layout. If a style key is missing, the exception is
                /// thrown while the labels are still being built, so no layout is returned.
                /// </summary>
                internal object LoadDataTemplate()
                {
                        var layout = new VerticalStackLayout();

                        var carImage = new Image
                        {
                                Source = ImageSource.FromFile("birdie_normal_car.png"),
                                HeightRequest = 100d,
                                WidthRequest = 100d
                        };
                        layout.Children.Add(carImage);

                        var nameLabel = new Label
                        {
                                Style = (Style)FindStaticResource("BigBlack"),
                                Text = "Birdie Normal",
                                HorizontalOptions = LayoutOptions.Center
                        };
                        layout.Children.Add(nameLabel);

                        var seatsLabel = new Label
                        {
                                Style = (Style)FindStaticResource("SmallGray"),
                                Text = "4 férőhely",
                                HorizontalOptions = LayoutOptions.Center
                        };
                        layout.Children.Add(seatsLabel);

                        return layout;
                }

                /// <summary>
                /// Entries that are not VisualElement are skipped, and the first element whose
                /// resources hold the key wins. This method returns only a found value and throws
                /// otherwise.
                /// </summary>
                private object FindStaticResource(string key)
                {
                        if (parentValues != null)
                        {
                                foreach (var parent in parentValues)
                                {
                                        if (parent is VisualElement element && element.Resources != null && element.Resources.TryGetValue(key, out var value))
                                        {
                                                return value;
                                        }
                                }
                        }

                        // If Application.Current is null, the lookup goes straight to the
                        // exception.
                        if (Application.Current != null && Application.Current.Resources.TryGetValue(key, out var appValue))
                        {
                                return appValue;
                        }

                        throw new KeyNotFoundException($"StaticResource not found for key {key}");
                }
        }
}
