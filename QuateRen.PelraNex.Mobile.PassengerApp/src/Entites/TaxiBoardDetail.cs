/*
 * Records a boarding for a ride: the ride id, the position as a device Location, and the boarding
 * time.
 */
namespace QuateRen.PelraNex.Mobile.PassengerApp.Entites
{
    using QuateRen.PelraNex.Mobile.PassengerApp.Managers;

    using Microsoft.Maui.Devices.Sensors;


    public class TaxiBoardDetail
    {
        public TaxiBoardDetail()
        {
        }

        public long RideId { get; set; }
        public Location Position { get; set; }
        public DateTime BoardTime { get; set; }
    }
}
