/*
 * Returns a ride count and a DateTime that marks the month it was counted in.
 */
using QuateRen.PelraNex.Common.CommunicationBase;
using System;

namespace QuateRen.PelraNex.ServiceData.DTOs.Driver
{
    public class GetMaxRideInMonthResponse : ResponseBase
    {
        public int RideCount { get; set; }
        public DateTime MonthDate { get; set; }
    }
}
