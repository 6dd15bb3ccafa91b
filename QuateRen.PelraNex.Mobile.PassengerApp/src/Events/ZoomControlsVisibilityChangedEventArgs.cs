/*
 * Event payload carrying a single flag for the zoom controls' new visibility, fixed at
 * construction.
 */
namespace QuateRen.PelraNex.Mobile.PassengerApp.Events
{
    public class ZoomControlsVisibilityChangedEventArgs
    {
        public bool AreVisible { get; }

        public ZoomControlsVisibilityChangedEventArgs(bool areVisible)
        {
            AreVisible = areVisible;
        }
    }
}
