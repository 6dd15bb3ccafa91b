/*
 * Code-behind for a view whose constructor builds its markup-declared interface.
 */
using QuateRen.PelraNex.Mobile.Common.Views;

namespace QuateRen.PelraNex.Mobile.PassengerApp.Views;

public partial class SharePaymentView : ViewBase
{
   public SharePaymentView()
   {
      // Named controls from the markup stay null until this runs.
      InitializeComponent();
   }
}
