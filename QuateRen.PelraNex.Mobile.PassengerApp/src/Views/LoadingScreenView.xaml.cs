/*
 * MAUI XAML code-behind view built on ViewBase that only loads its markup.
 */
using QuateRen.PelraNex.Mobile.Common.Views;
using QuateRen.PelraNex.Mobile.Common.ViewModels;
using Microsoft.Maui.Controls;
using QuateRen.PelraNex.Mobile.PassengerApp.ViewModels;

namespace QuateRen.PelraNex.Mobile.PassengerApp.Views;

public partial class LoadingScreenView : ViewBase
{
	public LoadingScreenView()
	{
		// Builds the controls declared in the paired XAML file.
		InitializeComponent();
	}
}
