/*
 * Undoes a boarding for a ride, with the same fields as BoardCustomerRequest: the ride id and
 * coordinates.
 */
using QuateRen.PelraNex.Common.CommunicationBase;

namespace QuateRen.PelraNex.ServiceData.DTOs.DriverOrder
{
    public class RevertBoardCustomerRequest : RequestBase
    {
        public long RideId { get; set; }
        public double Latitude { get; set; }
        public double Longitude { get; set; }
    }
}
