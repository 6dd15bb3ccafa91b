/*
 * Smallest ride summary, with state, numeric identifier and serial number, used inside
 * RideOrderResponse.
 */
using QuateRen.PelraNex.ServiceData.DTOs.Common;

namespace QuateRen.PelraNex.ServiceData.DTOs.CustomerRide
{
    public class RideDetailsMinimal
    {
        public RideStateDTO RideState { get; set; }

        public long RideId { get; set; }

        public string RideSerialNumber { get; set; }
    }
}
