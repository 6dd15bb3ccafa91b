/*
 * Reports arrival at pickup for one ride, with a coordinate pair and an ArriveToPickupType from
 * the shared Common DTOs; the matching response adds no fields.
 */
using QuateRen.PelraNex.Common.CommunicationBase;
using QuateRen.PelraNex.ServiceData.DTOs.Common;

namespace QuateRen.PelraNex.ServiceData.DTOs.DriverOrder
{
    public class ArriveToPickupRequest : RequestBase
    {
        public long RideId { get; set; }

        public double Latitude { get; set; }

        public double Longitude { get; set; }

        public ArriveToPickupType ArriveToPickupType { get; set; }
    }
}
