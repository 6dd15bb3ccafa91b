/*
 * Shell page whose constructor only loads the layout defined in its XAML.
 */
using QuateRen.PelraNex.Data.Common;
using QuateRen.PelraNex.Mobile.Common.Logging;

using Microsoft.Maui.Platform;

namespace QuateRen.PelraNex.Mobile.PassengerApp;

public partial class AppShell : Shell
{
	public AppShell()
	{
		InitializeComponent();
	}
}
