/*
 * Builds a scrolling page in code that shows each custom and styled control once under a caption,
 * looking styles up by key in the application resources.
 */
namespace QuateRen.PelraNex.Mobile.PassengerApp.Views
{
	public partial class UserControlTesterView : global::Microsoft.Maui.Controls.ContentPage
	{
		/// <summary>
		/// Marks CounterBtn and indicatorView as assigned once this method returns, so the nullable
		/// analysis accepts later uses without null checks.
		/// </summary>
		[global::System.Diagnostics.CodeAnalysis.MemberNotNull("CounterBtn")]
		[global::System.Diagnostics.CodeAnalysis.MemberNotNull("indicatorView")]
		private void InitializeComponent()
		{
			this.CounterBtn = new global::Microsoft.Maui.Controls.Button();
			this.indicatorView = new global::Microsoft.Maui.Controls.IndicatorView();

			this.Title = "UserControlTesterView";
			var scrollview_root = new global::Microsoft.Maui.Controls.ScrollView();
			var hslayout = new global::Microsoft.Maui.Controls.VerticalStackLayout() { Padding = new global::Microsoft.Maui.Thickness(30, 0) };
			hslayout.Spacing = 25;
			hslayout.Children.Add(new global::Microsoft.Maui.Controls.Label() { Text = "UserControl: Code (custom)" });
			hslayout.Children.Add(new global::QuateRen.PelraNex.Mobile.Common.UserControls.Code() { CodeString = "12" });
			hslayout.Children.Add(new global::Microsoft.Maui.Controls.Label() { Text = "UserControl: Picker" });
			hslayout.Children.Add(new global::QuateRen.PelraNex.Mobile.Common.UserControls.CustomPicker() { HorizontalOptions = global::Microsoft.Maui.Controls.LayoutOptions.Center, HorizontalTextAlignment = global::Microsoft.Maui.TextAlignment.Center, ItemsSource = new string[] {"+36", "+49", "+51"}
			});
			hslayout.Children.Add(new global::Microsoft.Maui.Controls.BoxView() { Style = FindStyle("Separator") });
			hslayout.Children.Add(new global::Microsoft.Maui.Controls.Label() { Text = "UserControl: Chip (custom), Style: (default) and SecondaryChip (white)" });
			var scrollview_1 = new global::Microsoft.Maui.Controls.ScrollView() { HeightRequest = 40, Orientation = global::Microsoft.Maui.ScrollOrientation.Horizontal };
			var horizontalstacklayout_1 = new global::Microsoft.Maui.Controls.HorizontalStackLayout() { Spacing = 10 };
			horizontalstacklayout_1.Children.Add(new global::QuateRen.PelraNex.Mobile.Common.UserControls.Chip() { IconSource = "reorder_chip.png", Text = "Újrarendelés" });
			horizontalstacklayout_1.Children.Add(new global::QuateRen.PelraNex.Mobile.Common.UserControls.Chip() { IconSource = "home_chip.png", Text = "Otthon" });
			horizontalstacklayout_1.Children.Add(new global::QuateRen.PelraNex.Mobile.Common.UserControls.Chip() { IconSource = "work_chip.png", Text = "Munkahely" });
			var __box_2 = new global::QuateRen.PelraNex.Mobile.Common.UserControls.Chip() { IconSource = "addnew_chip.png", Text = "Hozzáadás" }
			;
			__box_2.Style = FindStyle("SecondaryChip");
			horizontalstacklayout_1.Children.Add(__box_2);
			scrollview_1.Content = horizontalstacklayout_1;
			hslayout.Children.Add(scrollview_1);
			hslayout.Children.Add(new global::Microsoft.Maui.Controls.BoxView() { Style = FindStyle("Separator") });
			hslayout.Children.Add(new global::Microsoft.Maui.Controls.Label() { Text = "UserControl: Rate (custom)" });
			hslayout.Children.Add(new global::QuateRen.PelraNex.Mobile.Common.UserControls.Rate() { });
			hslayout.Children.Add(new global::Microsoft.Maui.Controls.BoxView() { Style = FindStyle("Separator") });
			hslayout.Children.Add(new global::Microsoft.Maui.Controls.Label() { Text = "UserControl: Header" });
			hslayout.Children.Add(new global::QuateRen.PelraNex.Mobile.Common.UserControls.Header() { Title = "Opcionális adatok" });
			hslayout.Children.Add(new global::Microsoft.Maui.Controls.Label() { Text = "UserControl: BoxView, Style: Separator" });
			hslayout.Children.Add(new global::Microsoft.Maui.Controls.BoxView() { Style = FindStyle("Separator") });
			hslayout.Children.Add(new global::Microsoft.Maui.Controls.Label() { Text = "UserControl: Panel" });
			var grid_1 = new global::Microsoft.Maui.Controls.Grid();
			grid_1.Children.Add(new global::Microsoft.Maui.Controls.Image() { Source = global::Microsoft.Maui.Controls.ImageSource.FromFile("searching.gif"), IsAnimationPlaying = true, HeightRequest = 133, WidthRequest = 133, HorizontalOptions = global::Microsoft.Maui.Controls.LayoutOptions.Center, VerticalOptions = global::Microsoft.Maui.Controls.LayoutOptions.Center });
			var verticalstacklayout_1 = new global::Microsoft.Maui.Controls.VerticalStackLayout() { Spacing = 10 };
			var __label_1 = new global::Microsoft.Maui.Controls.Label()
			{
				Style = FindStyle("BigBlack"),
				HorizontalOptions = global::Microsoft.Maui.Controls.LayoutOptions.Center,
				HorizontalTextAlignment = global::Microsoft.Maui.TextAlignment.Center,
				Text = "Erősítsd meg a felvételi pontot!"
			}
			;
			verticalstacklayout_1.Children.Add(__label_1);
			var __label_2 = new global::Microsoft.Maui.Controls.Label()
			{
				Style = FindStyle("SmallGray"),
				HorizontalOptions = global::Microsoft.Maui.Controls.LayoutOptions.Center,
				HorizontalTextAlignment = global::Microsoft.Maui.TextAlignment.Center,
				Text = "Segítsd a sofőrt, hogy pontosan megtalálja a felvételi pontot!"
			}
			;
			verticalstacklayout_1.Children.Add(__label_2);
			verticalstacklayout_1.Children.Add(new global::Microsoft.Maui.Controls.Button() { Text = "Megerősítés", Margin = new global::Microsoft.Maui.Thickness(0,10,0,0), HorizontalOptions = global::Microsoft.Maui.Controls.LayoutOptions.Fill });
			var contentview_1 = new global::Microsoft.Maui.Controls.ContentView() { Content = verticalstacklayout_1 };
			var panel_1 = new global::QuateRen.PelraNex.Mobile.Common.UserControls.Panel() ;
			panel_1.PanelContent = contentview_1;
			grid_1.Children.Add(panel_1);
			hslayout.Children.Add(grid_1);
			hslayout.Children.Add(new global::Microsoft.Maui.Controls.BoxView() { Style = FindStyle("Separator") });
			hslayout.Children.Add(new global::Microsoft.Maui.Controls.Label() { Text = "UserControl: Label, Style: StringBlack" });
			hslayout.Children.Add(new global::Microsoft.Maui.Controls.Label() { Text = "StrongBlack", Style = FindStyle("StrongBlack") });
			hslayout.Children.Add(new global::Microsoft.Maui.Controls.BoxView() { Style = FindStyle("Separator") });
			hslayout.Children.Add(new global::Microsoft.Maui.Controls.Label() { Text = "UserControl: Label, Style: SmallGray" });
			hslayout.Children.Add(new global::Microsoft.Maui.Controls.Label() { Text = "SmallGray", Style = FindStyle("SmallGray") });
			hslayout.Children.Add(new global::Microsoft.Maui.Controls.BoxView() { Style = FindStyle("Separator") });
			hslayout.Children.Add(new global::Microsoft.Maui.Controls.Label() { Text = "UserControl: Label, Style: SmallBlack" });
			hslayout.Children.Add(new global::Microsoft.Maui.Controls.Label() { Text = "SmallBlack", Style = FindStyle("SmallBlack") });
			hslayout.Children.Add(new global::Microsoft.Maui.Controls.BoxView() { Style = FindStyle("Separator") });
			hslayout.Children.Add(new global::Microsoft.Maui.Controls.Label() { Text = "UserControl: Label, Style: BigBlack" });
			hslayout.Children.Add(new global::Microsoft.Maui.Controls.Label() { Text = "BigBlack", Style = FindStyle("BigBlack") });
			hslayout.Children.Add(new global::Microsoft.Maui.Controls.BoxView() { Style = FindStyle("Separator") });
			hslayout.Children.Add(new global::Microsoft.Maui.Controls.Label() { Text = "UserControl: CheckBox (custom)" });
			hslayout.Children.Add(new global::QuateRen.PelraNex.Mobile.Common.UserControls.Checkbox() { IsChecked = false, Text = "Elfogadom az Általános Szerződési Feltételeket és az Adatkezelési Szabályzatot" });
			hslayout.Children.Add(new global::Microsoft.Maui.Controls.BoxView() { Style = FindStyle("Separator") });
			hslayout.Children.Add(new global::Microsoft.Maui.Controls.Label() { Text = "UserControl: FloatingButton" });
			hslayout.Children.Add(new global::QuateRen.PelraNex.Mobile.Common.UserControls.FloatingButton() { IconSource = "menu_icon.png", HasBadge = true });
			hslayout.Children.Add(new global::Microsoft.Maui.Controls.BoxView() { Style = FindStyle("Separator") });
			hslayout.Children.Add(new global::Microsoft.Maui.Controls.Label() { Text = "UserControl: Banner, Style: RedBanner" });
			var __banner_1 = new global::QuateRen.PelraNex.Mobile.Common.UserControls.Banner() { Title = "Van egy várakozó tételed!", Description = "Kérjük egyenlítsd ki, hogy újra utazhass!", IconSource = "unpaidride_icon.png" }
			;
			__banner_1.Style = FindStyle("RedBanner");
			hslayout.Children.Add(__banner_1);
			hslayout.Children.Add(new global::Microsoft.Maui.Controls.Label() { Text = "UserControl: Banner, Style: GreenBanner" });
			var __banner_2 = new global::QuateRen.PelraNex.Mobile.Common.UserControls.Banner() { Title = "Van egy várakozó tételed!", Description = "Kérjük egyenlítsd ki, hogy újra utazhass!", IconSource = "unpaidride_icon.png" }
			;
			__banner_2.Style = FindStyle("GreenBanner");
			hslayout.Children.Add(__banner_2);
			hslayout.Children.Add(new global::Microsoft.Maui.Controls.BoxView() { Style = FindStyle("Separator") });
			hslayout.Children.Add(new global::Microsoft.Maui.Controls.Label() { Text = "UserControl: Image" });
			hslayout.Children.Add(new global::Microsoft.Maui.Controls.Image() { Source = global::Microsoft.Maui.Controls.ImageSource.FromFile("searching.gif"), IsAnimationPlaying = true, HeightRequest = 133, WidthRequest = 133, HorizontalOptions = global::Microsoft.Maui.Controls.LayoutOptions.Center, VerticalOptions = global::Microsoft.Maui.Controls.LayoutOptions.Center });
			hslayout.Children.Add(new global::Microsoft.Maui.Controls.BoxView() { Style = FindStyle("Separator") });
			hslayout.Children.Add(new global::Microsoft.Maui.Controls.Label() { Text = "UserControl: Button" });
			this.CounterBtn .Text = "Regular button";
			this.CounterBtn .Clicked += this.OnCounterClicked;
			this.CounterBtn .HorizontalOptions = global::Microsoft.Maui.Controls.LayoutOptions.Fill;
			hslayout.Children.Add(this.CounterBtn);
			hslayout.Children.Add(new global::Microsoft.Maui.Controls.BoxView() { Style = FindStyle("Separator") });
			hslayout.Children.Add(new global::Microsoft.Maui.Controls.Label() { Text = "UserControl: Button, Style: Secondary" });
			var __button_1 = new global::Microsoft.Maui.Controls.Button() { Text = "Popup kipróbálása" }
			;
			__button_1.Style = FindStyle("Secondary");
			__button_1.Clicked += this.Button_Clicked;
			__button_1.HorizontalOptions = global::Microsoft.Maui.Controls.LayoutOptions.Fill;
			hslayout.Children.Add(__button_1);
			hslayout.Children.Add(new global::Microsoft.Maui.Controls.BoxView() { Style = FindStyle("Separator") });
			hslayout.Children.Add(new global::Microsoft.Maui.Controls.Label() { Text = "UserControl: CustomEntry" });
			hslayout.Children.Add(new global::QuateRen.PelraNex.Mobile.Common.UserControls.CustomEntry() { Placeholder = "Custom textbox" });
			hslayout.Children.Add(new global::Microsoft.Maui.Controls.BoxView() { Style = FindStyle("Separator") });
			hslayout.Children.Add(new global::Microsoft.Maui.Controls.Label() { Text = "UserControl: Label, Style: HyperLinkBlue" });
			var __label_7 = new global::Microsoft.Maui.Controls.Label() { Text = "Its a blue hyperlink." }
			;
			__label_7.Style = FindStyle("HyperLinkBlue");
			hslayout.Children.Add(__label_7);
			hslayout.Children.Add(new global::Microsoft.Maui.Controls.Label() { Text = "UserControl: Label, Style: HyperLinkGreen" });
			var __label_8 = new global::Microsoft.Maui.Controls.Label() { Text = "Its a green hyperlink. Yaay!" }
			;
			__label_8.Style = FindStyle("HyperLinkGreen");
			hslayout.Children.Add(__label_8);
			hslayout.Children.Add(new global::Microsoft.Maui.Controls.Label() { Text = "UserControl: Label, Style: HyperLinkRed" });
			var __label_9 = new global::Microsoft.Maui.Controls.Label() { Text = "Its a red hyperlink" }
			;
			__label_9.Style = FindStyle("HyperLinkRed");
			hslayout.Children.Add(__label_9);
			hslayout.Children.Add(new global::Microsoft.Maui.Controls.BoxView() { Style = FindStyle("Separator") });
			hslayout.Children.Add(new global::Microsoft.Maui.Controls.Label() { Text = "UserControl: Border, Style: Container" });
			var __border_1 = new global::Microsoft.Maui.Controls.Border() ;
			__border_1.Style = FindStyle("Container");
			var verticalstacklayout_2 = new global::Microsoft.Maui.Controls.VerticalStackLayout() { Spacing = 20, Margin = new global::Microsoft.Maui.Thickness(0,20,0,0) };
			var label_10 = new global::Microsoft.Maui.Controls.Label() { Text = "Element1", HorizontalOptions = global::Microsoft.Maui.Controls.LayoutOptions.Center };
			verticalstacklayout_2.Children.Add(label_10);
			verticalstacklayout_2.Children.Add(new global::Microsoft.Maui.Controls.BoxView() { Style = FindStyle("Separator") });
			verticalstacklayout_2.Children.Add(new global::Microsoft.Maui.Controls.Label() { Text = "Element2", HorizontalOptions = global::Microsoft.Maui.Controls.LayoutOptions.Center });
			verticalstacklayout_2.Children.Add(new global::Microsoft.Maui.Controls.BoxView() { Style = FindStyle("Separator") });
			verticalstacklayout_2.Children.Add(new global::Microsoft.Maui.Controls.Label() { Text = "Element3", HorizontalOptions = global::Microsoft.Maui.Controls.LayoutOptions.Center });
			var __button_2 = new global::Microsoft.Maui.Controls.Button()
			{
				Style = FindStyle("ContainerButton"),
				Text = "Kártya mentése"
			}
			;
			verticalstacklayout_2.Children.Add(__button_2);
			__border_1.Content = verticalstacklayout_2;
			hslayout.Children.Add(__border_1);
			hslayout.Children.Add(new global::Microsoft.Maui.Controls.BoxView() { Style = FindStyle("Separator") });
			hslayout.Children.Add(new global::Microsoft.Maui.Controls.Label() { Text = "UserControl: CarouselView, Style: CarSelectorCarousel" });
			var __carouselview_1 = new global::Microsoft.Maui.Controls.CarouselView() { IndicatorView = this.indicatorView }
			;
			__carouselview_1.Style = FindStyle("CarSelectorCarousel");
			__carouselview_1.ItemsSource = new string[] {"monke1", "monke1", "monke1", "monke1", "monke1"};
			var dataTemplate_1 = new global::Microsoft.Maui.Controls.DataTemplate(() => new global::QuateRen.PelraNex.Mobile.Common.UserControls.CodeBoard());
			__carouselview_1.ItemTemplate = dataTemplate_1;
			hslayout.Children.Add(__carouselview_1);
			this.indicatorView.HorizontalOptions = global::Microsoft.Maui.Controls.LayoutOptions.Center;
			hslayout.Children.Add(this.indicatorView);
			scrollview_root.Content = hslayout;
			this.Content = scrollview_root;
		}

		private static global::Microsoft.Maui.Controls.Style FindStyle(string key)
		{
			object value = null;
			// With no current application, no resources, or a missing key, value stays null.
			global::Microsoft.Maui.Controls.Application.Current?.Resources?.TryGetValue(key, out value);
			// A missing key or a resource that is not a Style returns null, so the control keeps
			// its default look.
			return value as global::Microsoft.Maui.Controls.Style;
		}
	}
}
