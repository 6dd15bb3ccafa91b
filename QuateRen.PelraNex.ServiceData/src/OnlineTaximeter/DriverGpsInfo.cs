/*
 * One GPS sample for a driver: a GPSCoord and the time stamp the sender attached to it.
 */
using QuateRen.PelraNex.ServiceData.DTOs.Common;
using System;


namespace QuateRen.PelraNex.ServiceData.DTOs.OnlineTaximeter
{
    public class DriverGpsInfo
    {
        public DriverGpsInfo()
        {
        }
        public GPSCoord Coordinate
        {
            get;
            set;
        }
        public DateTime SenderTimestamp
        {
            get;
            set;
        }
    }
}
