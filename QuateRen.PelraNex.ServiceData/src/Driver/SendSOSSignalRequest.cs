/*
 * Sends the current position and the sender's own timestamp when raising an SOS signal.
 */
using QuateRen.PelraNex.Common.CommunicationBase;
using System;

namespace QuateRen.PelraNex.ServiceData.DTOs.Driver
{
    public class SendSOSSignalRequest : RequestBase
    {
        public double Latitude { get; set; }
        public double Longitude { get; set; }
        public DateTime SenderTimestamp { get; set; }
    }
}
