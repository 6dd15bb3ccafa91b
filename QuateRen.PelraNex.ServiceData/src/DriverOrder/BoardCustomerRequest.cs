/*
 * Marks the passenger as boarded for a ride, sending the coordinates where boarding happened.
 */
using QuateRen.PelraNex.Common.CommunicationBase;

namespace QuateRen.PelraNex.ServiceData.DTOs.DriverOrder
{
    public class BoardCustomerRequest : RequestBase
    {
        public long RideId { get; set; }
        public double Latitude { get; set; }
        public double Longitude { get; set; }
    }
}
