/*
 * Wraps one device Location so that it can be returned as an IPollFactoryResult.
 */
using QuateRen.PelraNex.Mobile.Common.Interfaces;
using Microsoft.Maui.Devices.Sensors;

namespace QuateRen.PelraNex.Mobile.PassengerApp.Entites
{
    public class PollLocationResult : IPollFactoryResult
    {
        public Location Location { get; set; }
    }
}
