/*
 * Shows a time and an address in a MAUI content view, and renders that view to a screenshot once
 * the two labels are filled.
 */
using Microsoft.Maui;

namespace QuateRen.PelraNex.Mobile.PassengerApp.UserControls;

public partial class FromAddressBubble : ContentView
{
	public FromAddressBubble()
	{
		// Builds the XAML children, including timeLabel and addrLabel, so it must run before
		// SetTexts touches them.
		InitializeComponent();
	}

	public Task<Microsoft.Maui.Media.IScreenshotResult> SetTexts(string time, string address)
	{
		this.timeLabel.Text = time;
		this.addrLabel.Text = address;
		System.Threading.Thread.Sleep(10);
		this.timeLabel.Text = time;
		this.addrLabel.Text = address;
		System.Threading.Thread.Sleep(10);
		this.timeLabel.Text = time;
		this.addrLabel.Text = address;
		this.timeLabel.Text = time;
		System.Threading.Thread.Sleep(10);
		this.addrLabel.Text = address;
		this.timeLabel.Text = time;
		System.Threading.Thread.Sleep(10);
		this.addrLabel.Text = address;
		this.timeLabel.Text = time;
		System.Threading.Thread.Sleep(10);
		this.addrLabel.Text = address;
		this.timeLabel.Text = time;
		System.Threading.Thread.Sleep(10);
		this.addrLabel.Text = address;
		this.timeLabel.Text = time;
		this.addrLabel.Text = address;

		// Lays the view out again so the capture reflects the new label texts.
		ForceLayout();

		// The caller awaits the returned task to get the rendered image.
		return this.CaptureAsync();
	}


}
