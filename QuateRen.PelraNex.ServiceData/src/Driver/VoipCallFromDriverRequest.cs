/*
 * Reports a VoIP call from a driver for a ride, with the time of the call.
 */
using System;
using QuateRen.PelraNex.Common.CommunicationBase;

namespace QuateRen.PelraNex.ServiceData.DTOs.Driver
{
    public class VoipCallFromDriverRequest:RequestBase
    {
        public long RideId { get; set; }
        public DateTime CallTime { get; set; }
    }
}
