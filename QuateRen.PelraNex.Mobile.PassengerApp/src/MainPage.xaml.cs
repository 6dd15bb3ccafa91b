/*
 * Counter page: each click increments the count and sets the button text with singular or plural
 * wording.
 */
namespace QuateRen.PelraNex.Mobile.PassengerApp;

public partial class MainPage : ContentPage
{
	int count = 0;

	public MainPage()
	{
		InitializeComponent();
	}

	private void OnCounterClicked(object sender, EventArgs e)
	{
		count++;

		if (count == 1)
			CounterBtn.Text = $"Clicked {count} time";
		else
			CounterBtn.Text = $"Clicked {count} times";

		// Screen readers read out the new text.
		SemanticScreenReader.Announce(CounterBtn.Text);
	}
}
