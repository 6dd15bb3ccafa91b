/*
 * Request on the shared request base in which one driver reports a GPS point, the time stamp the
 * sender attached to it and the driver's current live state.
 */
using QuateRen.PelraNex.Common.CommunicationBase;
using QuateRen.PelraNex.Data.Common.DriverLiveState;
using System;

namespace QuateRen.PelraNex.ServiceData.DTOs.Map
{
    public class LogGPSPositionRequest : RequestBase
    {
        public LogGPSPositionRequest()
        {
        }
        public double Latitude
        {
            get;
            set;
        }
        public double Longitude
        {
            get;
            set;
        }
        public long DriverId
        {
            get;
            set;
        }
        /// <summary>
        /// This is a plain DateTime, so its Kind decides whether it reads as UTC or local time, and
        /// nothing here fixes which one is used.
        /// </summary>
        public DateTime SenderTimestamp
        {
            get;
            set;
        }
        public DriverLiveState DriverLiveState
        {
            get;
            set;
        }
    }
}
