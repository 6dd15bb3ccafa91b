/*
 * Carries a single Location, fixed at construction, as the payload of a navigate-to-user-position
 * request.
 */
using Microsoft.Maui.Devices.Sensors;

namespace QuateRen.PelraNex.Mobile.PassengerApp.Entites
{
    public class NavigateToUserPositionRequest
    {
        public Location Position { get; }

        public NavigateToUserPositionRequest(Location position)
        {
            Position = position;
        }

    }
}
