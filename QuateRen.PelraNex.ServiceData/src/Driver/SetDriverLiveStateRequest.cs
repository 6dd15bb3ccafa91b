/*
 * The base type for live-state change requests. It holds a position plus the timestamp the sender
 * attached, and the break and free state requests inherit it unchanged.
 */
using QuateRen.PelraNex.Common.CommunicationBase;
using QuateRen.PelraNex.Data.Common.DriverLiveState;
using QuateRen.PelraNex.ServiceData.DTOs.Common;
using System;

namespace QuateRen.PelraNex.ServiceData.DTOs.Driver
{
    public class SetDriverLiveStateRequest : RequestBase
    {
        public double Latitude { get; set; }
        public double Longitude { get; set; }
        public DateTime SenderTimestamp { get; set; }
    }
}
