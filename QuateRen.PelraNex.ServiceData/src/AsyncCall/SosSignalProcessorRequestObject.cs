/*
 * Serializable SOS signal from one driver: the driver id, coordinates as doubles and the sender's
 * timestamp.
 */
using System;

namespace QuateRen.PelraNex.ServiceData.DTOs.AsyncCall
{
    [Serializable]
    public class SosSignalProcessorRequestObject
    {
        public long DriverId { get; set; }

        public double Latitude { get; set; }

        public double Longitude { get; set; }

        public DateTime SenderTimestamp { get; set; }
    }
}
