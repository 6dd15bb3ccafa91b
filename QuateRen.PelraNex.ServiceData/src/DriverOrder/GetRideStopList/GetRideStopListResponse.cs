/*
 * Returns a ride's stops together with the expected pickup and destination arrival times; both
 * times are nullable.
 */
using QuateRen.PelraNex.Common.CommunicationBase;
using System;
using System.Collections.Generic;

namespace QuateRen.PelraNex.ServiceData.DTOs.DriverOrder.GetRideStopList
{
    public class GetRideStopListResponse : ResponseBase
    {
        public List<RideStop> RideStopList { get; set; }

        /// <summary>
        /// Virtual, as in RideInfo, so derived types may override these.
        /// </summary>
        public virtual DateTime? ExpectedArriveToPickup { get; set; }
        public virtual DateTime? ExpectedArriveToDestination { get; set; }
    }
}
