/*
 * Builds the tracker view from its markup and gives callers its from-address bubble control.
 */
using QuateRen.PelraNex.Mobile.PassengerApp.UserControls;

namespace QuateRen.PelraNex.Mobile.PassengerApp.Views
{
    public partial class OrderProcessTrackerView
    {
        public OrderProcessTrackerView()
        {
            // Runs first so that named markup elements such as fromAddressBubble exist before
            // anything uses them.
            InitializeComponent();
        }

        public FromAddressBubble GetFromAddressBubble()
        {
            return fromAddressBubble;
        }
    }
}
