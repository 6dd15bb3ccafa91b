namespace QuateRen.PelraNex.Mobile.PassengerApp.Views
{
    public partial class OrderProcessTrackerView
    {
    }
}
