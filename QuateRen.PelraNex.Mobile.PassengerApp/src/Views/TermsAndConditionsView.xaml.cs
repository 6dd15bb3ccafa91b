/*
 * A ViewBase page with no logic beyond loading its markup.
 */
using QuateRen.PelraNex.Mobile.Common.Views;

namespace QuateRen.PelraNex.Mobile.PassengerApp.Views
{
	public partial class TermsAndConditionsView : ViewBase
	{
        public TermsAndConditionsView()
	    {
		    // Builds the controls declared in the paired XAML file.
		    InitializeComponent();
	    }
	} 
}
