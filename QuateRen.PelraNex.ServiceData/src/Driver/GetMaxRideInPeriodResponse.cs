/*
 * Returns a ride count with its period given as a free-form string, not as dates.
 */
using QuateRen.PelraNex.Common.CommunicationBase;

namespace QuateRen.PelraNex.ServiceData.DTOs.Driver
{
    public class GetMaxRideInPeriodResponse : ResponseBase
    {
        public int RideCount { get; set; }
        public string PeriodTime { get; set; }
    }
}
